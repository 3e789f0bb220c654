// Stand-in for the SunnyUI control library, which is not served here: only the members this program calls.
namespace Sunny.UI
{
    public class BaseConfig<T> where T : new()
    {
        public static T Current { get; } = new T();
    }

    public class UIButton : System.Windows.Forms.Button
    {
    }
}
