// Stand-in for Unity's engine: the Android Java bridge. UnityPlayer.currentActivity is the activity object the
// driver registers (Driver.Activity, the platform stand-in); Call finds its public method of that name by reflection.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message)
        {
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        readonly object target;          // a plain object wrapped by Call<AndroidJavaObject>
        readonly bool isActivity;        // stands for Driver.Activity, looked up at each call

        internal AndroidJavaObject(object target, bool isActivity)
        {
            this.target = target;
            this.isActivity = isActivity;
        }

        internal object Target
        {
            get { return isActivity ? Driver.Activity : target; }
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Convert<T>(Invoke(methodName, args));
        }

        /// <summary>
        /// Instead of calling Java through JNI as Unity does, this picks the first public C#
        /// method, in reflection order, whose name and argument count match and whose parameters
        /// accept the arguments after conversion.
        /// </summary>
        object Invoke(string methodName, object[] args)
        {
            object t = Target;
            if (t == null)
            {
                throw new AndroidJavaException("java.lang.NullPointerException: no Android activity registered (call to " + methodName + ")");
            }
            if (args == null)
            {
                args = new object[0];
            }
            foreach (MethodInfo m in t.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                if (m.Name != methodName || m.GetParameters().Length != args.Length)
                {
                    continue;
                }
                object[] converted;
                if (!ConvertArgs(m.GetParameters(), args, out converted))
                {
                    continue;
                }
                return m.Invoke(t, BindingFlags.DoNotWrapExceptions, null, converted, null);
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: no method with name='" + methodName + "' and " + args.Length + " arguments on " + t.GetType().Name);
        }

        static bool ConvertArgs(ParameterInfo[] ps, object[] args, out object[] converted)
        {
            converted = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                Type pt = ps[i].ParameterType;
                object a = args[i];
                if (a is AndroidJavaObject)
                {
                    a = ((AndroidJavaObject)a).Target;
                }
                if (a == null)
                {
                    if (pt.IsValueType)
                    {
                        return false;
                    }
                    converted[i] = null;
                    continue;
                }
                if (pt.IsInstanceOfType(a))
                {
                    converted[i] = a;
                    continue;
                }
                try
                {
                    converted[i] = System.Convert.ChangeType(a, pt, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        static T Convert<T>(object result)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return result == null ? default(T) : (T)(object)new AndroidJavaObject(result, false);
            }
            if (result == null)
            {
                return default(T);
            }
            if (result is T)
            {
                return (T)result;
            }
            if (typeof(T) == typeof(string))
            {
                return (T)(object)result.ToString();
            }
            return (T)System.Convert.ChangeType(result, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Empty here, unlike Unity, where Dispose releases the reference to the Java object.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaClass(string className) : base(null, false)
        {
            this.className = className;
        }

        /// <summary>
        /// Only UnityPlayer.currentActivity read as an AndroidJavaObject is known here; every other
        /// field throws NoSuchFieldError, whereas Unity reads any static field through JNI.
        /// </summary>
        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject(null, true);
            }
            throw new AndroidJavaException("java.lang.NoSuchFieldError: " + className + "." + fieldName);
        }
    }
}
