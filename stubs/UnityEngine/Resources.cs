// Stand-in for UnityEngine.Resources: what Host.AddResource registered, else a blank placeholder named after the path.
using System;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path) => Host.LoadResource(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Host.LoadResource(path, typeof(T));
    }
}
