// Stand-in for the RIS services models library, which can't be had here.
namespace RisServices.Models
{
    public class RisPerformanceLog
    {
        public string PerformedOnWorkstation { get; set; }
    }
}
