// Stand-in for Fabric Answers, the analytics plug-in: each event is printed instead of sent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fabric.Answers
{
    public static class Answers
    {
        public static void LogCustom(string eventName, Dictionary<string, object> customAttributes = null) =>
            Console.WriteLine("[analytics] " + eventName +
                (customAttributes == null ? "" : " " + string.Join(", ", customAttributes.Select(kv => kv.Key + "=" + kv.Value))));
    }
}
