// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy,
// AndroidJavaRunnable) and the Android device behind it. There is no Java VM here: only the parts
// the game calls are played. UnityPlayer's currentActivity runs a runnable posted with
// runOnUiThread at once; an android.app.DatePickerDialog keeps its listener, and show makes it the
// open date dialog, which the host answers with AnswerDateDialog. Any other Java class or call throws.
using System;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        const string Activity = "android.app.Activity", DateDialog = "android.app.DatePickerDialog";
        protected const string UnityPlayer = "com.unity3d.player.UnityPlayer";

        /// <summary>The date dialog last shown and not yet answered.</summary>
        static AndroidJavaObject _openDateDialog;

        readonly string _className;
        readonly object[] _args;

        public AndroidJavaObject(string className, params object[] args)
        {
            if (className != DateDialog) throw new PlatformNotSupportedException("no Java VM");
            (_className, _args) = (className, args);
        }

        /// <summary>An object of a class the stand-in plays, which the game reaches only through GetStatic.</summary>
        protected AndroidJavaObject(string className) { _className = className; }

        public void Call(string method, params object[] args)
        {
            if (_className == Activity && method == "runOnUiThread") ((AndroidJavaRunnable)args[0])();
            else if (_className == DateDialog && method == "show") _openDateDialog = this;
            else throw new PlatformNotSupportedException("no Java VM");
        }

        public T GetStatic<T>(string field)
        {
            if (_className != UnityPlayer || field != "currentActivity") throw new PlatformNotSupportedException("no Java VM");
            return (T)(object)new AndroidJavaObject(Activity);
        }

        /// <summary>
        /// The player sets a date in the open dialog: its listener's onDateSet gets the 0-based month, as
        /// Java calls an AndroidJavaProxy, and the dialog closes.
        /// </summary>
        public static void AnswerDateDialog(DateTime date)
        {
            AndroidJavaObject dialog = _openDateDialog ?? throw new InvalidOperationException("no date dialog is open");
            _openDateDialog = null;
            object listener = dialog._args[1];
            listener.GetType().GetMethod("onDateSet").Invoke(listener, new object[] { null, date.Year, date.Month - 1, date.Day });
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
            if (className != UnityPlayer) throw new PlatformNotSupportedException("no Java VM");
        }
    }

    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface) { }
    }
}
