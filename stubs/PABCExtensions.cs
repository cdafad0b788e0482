// Stands in for PascalABC.NET's PABCExtensions module, which has nothing for balls to set up.
namespace PABCExtensions
{
    public static class PABCExtensions
    {
        public static void __InitModule__()
        {
        }
    }
}
