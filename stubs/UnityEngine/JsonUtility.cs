// Stand-in for the Unity engine: JsonUtility, which writes and reads the public and [SerializeField] fields.
using System;
using System.Collections;
using System.Reflection;
using LitJson;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            var writer = new JsonWriter { PrettyPrint = prettyPrint };
            Write(writer, obj);
            return writer.ToString();
        }
        static void Write(JsonWriter w, object v)
        {
            if (v == null) { w.Write(null); return; }
            switch (v)
            {
                case string s: w.Write(s); return;
                case bool b: w.Write(b); return;
                case int i: w.Write(i); return;
                case long l: w.Write(l); return;
                case float f: w.Write((double)f); return;
                case double d: w.Write(d); return;
                case Enum e: w.Write(Convert.ToInt32(e)); return;
                case Object o: w.WriteObjectStart(); w.WritePropertyName("instanceID"); w.Write(o.GetInstanceID()); w.WriteObjectEnd(); return;
                // A list or array passed at the top level is written here as a JSON array. Unity's
                // ToJson does not serialize a top-level array and gives an empty object.
                case IList list:
                    w.WriteArrayStart();
                    foreach (object e in list) Write(w, e);
                    w.WriteArrayEnd();
                    return;
            }
            w.WriteObjectStart();
            foreach (FieldInfo f in Cloner.SerializedFields(v.GetType()))
            {
                w.WritePropertyName(f.Name);
                Write(w, f.GetValue(v));
            }
            w.WriteObjectEnd();
        }
    }
}
