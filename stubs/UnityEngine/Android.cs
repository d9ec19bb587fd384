// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy) and
// for the Java classes the game reaches through it: the activity, intents and URIs, and the ads
// SDK (com.syvobex.unity.ads.AdsManager, an ad service: not rebuilt; it ends the splash at once
// after init and never has an interstitial or a rewarded video ready).
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal readonly JavaObject java;
        public AndroidJavaObject(string className, params object[] args) { java = JavaRuntime.New(className, Unwrap(args)); }
        internal AndroidJavaObject(JavaObject java) { this.java = java; }

        public void Call(string methodName, params object[] args) => java.Call(methodName, Unwrap(args));
        public R Call<R>(string methodName, params object[] args) => Wrap<R>(java.Call(methodName, Unwrap(args)));
        public R CallStatic<R>(string methodName, params object[] args) => Wrap<R>(java.CallStatic(methodName, Unwrap(args)));
        public F GetStatic<F>(string fieldName) => Wrap<F>(java.GetStatic(fieldName));
        /// <summary>
        /// Nothing is released, unlike Unity, where Dispose frees the Java reference.
        /// </summary>
        public void Dispose() { }

        static object[] Unwrap(object[] args) => Array.ConvertAll(args ?? new object[0], a => a is AndroidJavaObject o ? o.java : a);
        static R Wrap<R>(object v)
        {
            if (v is JavaObject j) return (R)(object)new AndroidJavaObject(j);
            return v == null ? default : (R)v;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(JavaRuntime.Class(className)) { }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterface;
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
        /// <summary>Java calls the interface: the C# method of that name runs.</summary>
        public virtual object Invoke(string methodName, object[] args)
        {
            var m = Engine.FindMethod(GetType(), methodName, args.Length);
            // Methods are matched by name and argument count only, and a missing one gives null,
            // where Unity throws.
            return m == null ? null : Engine.Call(() => m.Invoke(this, args));
        }
    }
}

namespace StandIn
{
    using UnityEngine;

    /// <summary>A Java object on the stand-in's side of the bridge.</summary>
    public class JavaObject
    {
        public readonly string className;
        public JavaObject(string className) { this.className = className; }
        public virtual object Call(string method, object[] args) { Engine.Output("[android] " + className + "." + method); return null; }
        public virtual object CallStatic(string method, object[] args) => Call(method, args);
        public virtual object GetStatic(string field) => null;
    }

    public static class JavaRuntime
    {
        public static JavaObject New(string className, object[] args)
        {
            switch (className)
            {
                case "android.content.Intent": return new Intent();
                case "com.syvobex.unity.ads.AdsManager": return new AdsManager();
                // Any other class name gives a plain object that logs each call and returns null,
                // where Unity throws for a class Java does not have.
                default: return new JavaObject(className);
            }
        }
        public static JavaObject Class(string className)
        {
            switch (className)
            {
                case "com.unity3d.player.UnityPlayer": return new UnityPlayer();
                case "android.content.Intent": return new Intent();
                case "android.net.Uri": return new Uri();
                default: return new JavaObject(className);
            }
        }

        class UnityPlayer : JavaObject
        {
            public UnityPlayer() : base("com.unity3d.player.UnityPlayer") { }
            public override object GetStatic(string field) => field == "currentActivity" ? new Activity() : null;
        }

        class Activity : JavaObject
        {
            public Activity() : base("android.app.Activity") { }
            public override object Call(string method, object[] args)
            {
                if (method == "startActivity" && args.Length > 0 && args[0] is Intent i) Application.OpenURL(i.data + (i.package != null ? " (" + i.package + ")" : ""));
                return null;
            }
        }

        class Intent : JavaObject
        {
            public string action, data, package;
            public Intent() : base("android.content.Intent") { }
            public override object GetStatic(string field) => field == "ACTION_VIEW" ? "android.intent.action.VIEW" : null;
            public override object Call(string method, object[] args)
            {
                if (method == "setAction") action = args[0] as string;
                else if (method == "setData") data = (args[0] as Uri)?.text;
                else if (method == "setPackage") package = args[0] as string;
                return this;
            }
        }

        class Uri : JavaObject
        {
            public string text;
            public Uri() : base("android.net.Uri") { }
            public override object CallStatic(string method, object[] args) => method == "parse" ? new Uri { text = args[0] as string } : null;
        }

        /// <summary>The ads SDK's manager: no ad is ever ready; init ends the splash.</summary>
        class AdsManager : JavaObject
        {
            public AdsManager() : base("com.syvobex.unity.ads.AdsManager") { }
            public override object Call(string method, object[] args)
            {
                switch (method)
                {
                    case "init":
                        Engine.Output("[ads] init");
                        var client = args[1] as AndroidJavaProxy;
                        Engine.After(0.5f, () => client?.Invoke("OnSplashComplete", new object[0]));
                        return null;
                    case "isInterstitialReady":
                    case "isRewardVideoReady":
                        return false;
                    case "isAppBackground":
                        return Device.InBackground;
                    default:
                        Engine.Output("[ads] " + method);
                        return null;
                }
            }
        }
    }
}
