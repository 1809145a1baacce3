// Stand-in for Stan's Assets common code (SA.Common.Pattern.Singleton, SA.Common.Models.Result/Error).
using UnityEngine;

namespace SA.Common.Pattern
{
    /// <summary>The one component of T: the one in the scene, else made on first use and kept across scenes.</summary>
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null) instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    DontDestroyOnLoad(instance.gameObject);
                }
                return instance;
            }
        }
    }
}

namespace SA.Common.Models
{
    public class Error
    {
        public int Code;
        public string Message;
        public Error(int code, string message) { Code = code; Message = message; }
        public override string ToString() { return Code + "::" + Message; }
    }

    public class Result
    {
        public Error Error;
        public Result() { }
        public Result(Error error) { Error = error; }
        public bool IsSucceeded { get { return Error == null; } }
    }
}
