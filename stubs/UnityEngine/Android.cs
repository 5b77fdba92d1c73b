// Stands in for the engine's Java bridge on Android; there is no Java machine here, so calls do nothing.
namespace UnityEngine
{
	/// <summary>A Java object that does not exist: calls do nothing and answer the default value.</summary>
	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className, params object[] args)
		{
		}

		public void Call(string methodName, params object[] args)
		{
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			return default(ReturnType);
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			return default(FieldType);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}

	/// <summary>No Java machine: version 0, and attaching or detaching a thread answers JNI_OK (0).</summary>
	public static class AndroidJNI
	{
		public static int GetVersion()
		{
			return 0;
		}

		public static int AttachCurrentThread()
		{
			return 0;
		}

		public static int DetachCurrentThread()
		{
			return 0;
		}
	}
}
