// Stand-in for the engine's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaRunnable):
// the phone's Java classes (the activity, toasts, the payment SDK, the game's own Platform class) are played by C# handlers registered in JavaSide.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	// Answers a call on a stood-in Java class or object: the member's name and its arguments in, the result out.
	// A field read (GetStatic) comes as the field's name with no arguments.
	// A handler returns JavaSide.NoSuchMember for a member it does not know.
	public delegate object JavaHandler(string member, object[] args);

	// The registry of stood-in Java classes.
	public static class JavaSide
	{
		// What the activity's getPackageName answers; the host sets it.
		public static string packageName = string.Empty;

		// The answer of a handler that does not know the member asked for.
		public static readonly object NoSuchMember = new object();

		// The payment SDK's listener types, as the project's Response class names them
		// (Response.LISTENER_TYPE_INIT = 1, Response.LISTENER_TYPE_PAY = 2).
		const int ListenerTypeInit = 1;

		static readonly Dictionary<string, JavaHandler> classes = new Dictionary<string, JavaHandler>();

		static JavaSide()
		{
			Reset();
		}

		// Defines (or replaces) the static side of a Java class: its static methods and fields.
		public static void Define(string className, JavaHandler statics)
		{
			classes[className] = statics;
		}

		// A Java object of the class whose instance methods the handler answers.
		public static AndroidJavaObject NewObject(string className, JavaHandler methods)
		{
			return new AndroidJavaObject(className, methods);
		}

		// Back to the default classes below and an empty package name.
		public static void Reset()
		{
			classes.Clear();
			packageName = string.Empty;
			DefineUnityPlayer();
			DefineToast();
			DefinePaymentSdk();
			DefinePlatform();
		}

		internal static object CallStatic(string className, string member, object[] args)
		{
			JavaHandler statics;
			if (!classes.TryGetValue(className, out statics))
			{
				Debug.LogWarning("Java stand-in: no class " + className + " (called " + member + ")");
				return NoSuchMember;
			}
			return Answer(className, statics, member, args);
		}

		internal static object Answer(string className, JavaHandler handler, string member, object[] args)
		{
			object result = handler(member, args ?? new object[0]);
			if (result == NoSuchMember) Debug.LogWarning("Java stand-in: no member " + member + " in " + className);
			return result;
		}

		// com.unity3d.player.UnityPlayer: the static field currentActivity.
		static void DefineUnityPlayer()
		{
			AndroidJavaObject activity = NewObject("com.unity3d.player.UnityPlayerActivity", (member, args) =>
			{
				if (member == "getPackageName") return packageName;
				if (member == "runOnUiThread")
				{
					AndroidJavaRunnable runnable = args.Length > 0 ? args[0] as AndroidJavaRunnable : null;
					if (runnable != null) runnable();
					return null;
				}
				return NoSuchMember;
			});
			Define("com.unity3d.player.UnityPlayer", (member, args) =>
			{
				if (member == "currentActivity") return activity;
				return NoSuchMember;
			});
		}

		// android.widget.Toast: makeText(context, text, duration).show() prints the toast.
		static void DefineToast()
		{
			Define("android.widget.Toast", (member, args) =>
			{
				if (member != "makeText") return NoSuchMember;
				string text = args.Length > 1 && args[1] != null ? args[1].ToString() : string.Empty;
				return NewObject("android.widget.Toast", (method, none) =>
				{
					if (method != "show") return NoSuchMember;
					Debug.Log("Toast: " + text);
					return null;
				});
			});
		}

		// The payment SDK: init succeeds, a payment is never made (it answers unpaid).
		// Its answers go by message to the object named SDKUnityCallbackListener; without it nothing is answered.
		static void DefinePaymentSdk()
		{
			Define("com.ninegame.payment.sdk.SDKUnityCore", (member, args) =>
			{
				if (member == "initSDK")
				{
					SendToListener("onSuccessful", "{\"type\":" + ListenerTypeInit + "}");
					return null;
				}
				if (member == "pay")
				{
					SendToListener("onErrorResponse", "{\"code\":-1,\"msg\":\"pay canceled\"}");
					return null;
				}
				if (member == "getProductList") return "[]";
				if (member == "exitSDK")
				{
					Debug.Log("Payment SDK: exit");
					return null;
				}
				return NoSuchMember;
			});
		}

		// The game's own Java side that its Platform class calls: each call prints what the phone would do.
		static void DefinePlatform()
		{
			Define("com.game.platform.Platform", (member, args) =>
			{
				if (member == "setNotification")
				{
					Debug.Log("Notification scheduled: id " + args[0] + ", " + ((bool)args[1] ? "on" : "off") + ", in " + (long)args[2] / 1000 + " s: " + args[4]);
					return null;
				}
				if (member == "rating")
				{
					Debug.Log("Rating: the store's page opened");
					return null;
				}
				if (member == "setDailyBonusDay")
				{
					Debug.Log("Daily bonus day set: " + args[0]);
					return null;
				}
				return NoSuchMember;
			});
		}

		static void SendToListener(string message, string json)
		{
			GameObject listener = GameObject.Find("SDKUnityCallbackListener");
			if (listener != null) listener.SendMessage(message, json);
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		readonly string className;
		readonly JavaHandler methods;

		internal AndroidJavaObject(string className, JavaHandler methods)
		{
			this.className = className;
			this.methods = methods;
		}

		public void Call(string methodName, params object[] args)
		{
			CallMethod(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return As<T>(CallMethod(methodName, args));
		}

		public void CallStatic(string methodName, params object[] args)
		{
			JavaSide.CallStatic(className, methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return As<T>(JavaSide.CallStatic(className, methodName, args));
		}

		public T GetStatic<T>(string fieldName)
		{
			return As<T>(JavaSide.CallStatic(className, fieldName, new object[0]));
		}

		public void Dispose()
		{
		}

		object CallMethod(string methodName, object[] args)
		{
			if (methods == null)
			{
				Debug.LogWarning("Java stand-in: " + className + " has no instance method " + methodName);
				return JavaSide.NoSuchMember;
			}
			return JavaSide.Answer(className, methods, methodName, args);
		}

		static T As<T>(object result)
		{
			if (result == null || result == JavaSide.NoSuchMember) return default(T);
			if (result is T) return (T)result;
			Debug.LogWarning("Java stand-in: answer " + result + " is not a " + typeof(T).Name);
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, null)
		{
		}
	}
}
