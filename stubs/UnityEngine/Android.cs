// Stand-in for the Unity engine's Android bridge (AndroidJavaClass, AndroidJavaObject,
// AndroidJNI, AndroidJNIHelper) and for the Java side behind it. The activity records each call.
// Its in-app billing call ("callPurchase") answers as the billing plug-in would, by sending
// OnIABPurchased("itemId|orderId|result") to the "Interface" object in the next frame, and it
// answers unpaid ("0"): only a test's own call of PayNextPurchase makes the next answer paid.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct jvalue
	{
		public object l;
	}

	public class AndroidJavaObject : IDisposable
	{
		static readonly List<AndroidJavaObject> handles = new List<AndroidJavaObject>();
		/// <summary>Every call the Java side received: the method name, then its arguments.</summary>
		public static readonly List<object[]> calls = new List<object[]>();
		static bool payNext;
		static int orders;

		internal readonly string className;
		internal readonly object value;
		internal readonly Dictionary<object, object> map = new Dictionary<object, object>();

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			value = args.Length > 0 ? args[0] : null;
			handles.Add(this);
		}

		/// <summary>The next purchase is answered paid; only a test calls this.</summary>
		public static void PayNextPurchase() { payNext = true; }

		public void Call(string methodName, params object[] args)
		{
			calls.Add(new object[] { methodName }.Concat(args).ToArray());
			if (methodName == "callPurchase")
			{
				string result = string.Format("{0}|GPA.{1}|{2}", args[0], ++orders, payNext ? "1" : "0");
				payNext = false;
				Host.Post(delegate
				{
					GameObject receiver = GameObject.Find("Interface");
					if (receiver != null) receiver.SendMessage("OnIABPurchased", result);
				});
			}
		}

		public T GetStatic<T>(string fieldName) where T : class
		{
			return new AndroidJavaObject(fieldName) as T;
		}

		public IntPtr GetRawClass() { return GetRawObject(); }
		public IntPtr GetRawObject() { return new IntPtr(handles.IndexOf(this) + 1); }
		internal static AndroidJavaObject FromRaw(IntPtr raw) { return handles[raw.ToInt32() - 1]; }
		public void Dispose() { }
		public override string ToString() { return value == null ? className : value.ToString(); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public static class AndroidJNIHelper
	{
		public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature) { return new IntPtr(methodName.GetHashCode()); }
		public static jvalue[] CreateJNIArgArray(object[] args) { return args.Select(a => new jvalue { l = a == null ? null : a.ToString() }).ToArray(); }
	}

	public static class AndroidJNI
	{
		/// <summary>Only java.util.HashMap.put is served: it stores the pair in the map.</summary>
		public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
		{
			AndroidJavaObject target = AndroidJavaObject.FromRaw(obj);
			if (methodID == AndroidJNIHelper.GetMethodID(obj, "put", null)) target.map[args[0].l] = args[1].l;
			return IntPtr.Zero;
		}
	}
}
