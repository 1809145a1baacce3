// Stand-in for the TestFairy Unity plugin (TestFairyUnity.TestFairy): no session is recorded.
using UnityEngine;

namespace TestFairyUnity
{
    public static class TestFairy
    {
        public static void begin(string appToken) { Debug.Log("[TestFairy] session not recorded (stand-in)"); }
    }
}
