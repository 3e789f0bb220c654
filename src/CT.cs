/*
 * Holds three button captions, defaulting to Start, Stop and Continue, as shared config.
 */
namespace Obsalin.Constanta
{
    public class CT : Sunny.UI.BaseConfig<CT>
    {
        public string Start { get; set; } = "Start";
        public string Stop { get; set; } = "Stop";
        public string Continue { get; set; } = "Continue";
    }
}
