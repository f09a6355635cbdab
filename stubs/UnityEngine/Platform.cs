// Stand-ins for the device's services: the Android activity (AndroidJavaClass, AndroidJavaObject)
// and sign-in (Social, ILocalUser). Plain stand-ins. The activity answers this build's package id,
// Unity's default com.Company.ProductName, as none is set.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			if (methodName == "getPackageName")
				return (ReturnType)(object)"com.Company.ProductName";
			throw new Exception("java.lang.NoSuchMethodError: " + methodName);
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			if (fieldName == "currentActivity")
				return (FieldType)(object)new AndroidJavaObject();
			throw new Exception("java.lang.NoSuchFieldError: " + fieldName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
		}
	}

	/// <summary>Sign-in: the local player signs in; the best score is kept per board.</summary>
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }

			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				Host.Write("[sign-in] local player signed in");
				callback(true);
			}
		}

		static LocalUser user = new LocalUser();
		internal static readonly Dictionary<string, long> boards = new Dictionary<string, long>();

		static Social()
		{
			Host.Resetting += () =>
			{
				user = new LocalUser();
				boards.Clear();
			};
		}

		public static ILocalUser localUser { get { return user; } }

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			long best;
			if (!boards.TryGetValue(board, out best) || score > best)
				boards[board] = score;
			Host.Write("[sign-in] reported " + score + " to " + board);
			callback(true);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}
