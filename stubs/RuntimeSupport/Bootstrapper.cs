// Stand-in for the obfuscator's runtime support (RuntimeSupport.Bootstrapper): the calls the library makes
// from its constructors have nothing to set up here, so each one does nothing.
namespace RuntimeSupport
{
    public static class Bootstrapper
    {
        public static void Initialize() { }

        public static void JudgementCanRun() { }

        public static void YmHxBIozQysQa() { }
    }
}
