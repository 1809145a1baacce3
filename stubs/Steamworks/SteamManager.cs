// Stand-in for the Steamworks.NET SteamManager behaviour: starts the (local) Steam API and runs its callbacks each frame.
using Steamworks;
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    static SteamManager instance;
    bool initialized;

    /// <summary>The running manager; made on first use, as the SDK's helper does, when no scene holds one.</summary>
    static SteamManager Instance
    {
        get
        {
            if (instance == null) new GameObject("SteamManager").AddComponent<SteamManager>();
            return instance;
        }
    }
    public static bool Initialized { get { return Instance.initialized; } }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this);
            return;
        }
        instance = this;
        if (transform.parent == null) DontDestroyOnLoad(gameObject);
        initialized = SteamAPI.Init();
        if (!initialized) Debug.LogError("[Steamworks.NET] SteamAPI_Init() failed.");
    }

    void OnEnable()
    {
        if (instance == null) instance = this;
    }

    void OnDestroy()
    {
        if (instance != this) return;
        instance = null;
        if (initialized) SteamAPI.Shutdown();
    }

    void Update()
    {
        if (initialized) SteamAPI.RunCallbacks();
    }
}
