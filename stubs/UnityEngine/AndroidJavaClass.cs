// Stand-in for Unity's AndroidJavaClass: there is no Java side off the device, so static calls are only logged.
namespace UnityEngine
{
	public class AndroidJavaClass : System.IDisposable
	{
		string className;

		public AndroidJavaClass(string className)
		{
			this.className = className;
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Debug.Log("AndroidJavaClass " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		public void Dispose()
		{
		}
	}
}
