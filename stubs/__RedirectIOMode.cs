// Stands in for PascalABC.NET's __RedirectIOMode module, which has nothing to do outside the PascalABC.NET IDE.
namespace __RedirectIOMode
{
    public static class __RedirectIOMode
    {
        public static void __InitModule__()
        {
        }
    }
}
