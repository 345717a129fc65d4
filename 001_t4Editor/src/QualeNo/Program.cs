using System.IO;

namespace QualeNo
{
    public static class Program
    {
        /// <summary>
        /// The folder beside the assembly that holds the language definition files, with a trailing separator.
        /// </summary>
        public static string DynamicLexersPath
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "Lexers") + Path.DirectorySeparatorChar; }
        }
    }
}
