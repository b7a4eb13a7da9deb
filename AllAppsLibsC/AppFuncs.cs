namespace AllAppsLibsC
{
    using System.Reflection;
    using System.Runtime.InteropServices;

    public class AppFuncs
    {
        public string GetApplicationFileName()
        {
            // This is the path of the assembly holding this class, not of the application that
            // calls it.
            return Assembly.GetExecutingAssembly().Location;
        }

        /// <summary>
        ///     Get the Operating System Name and Version:
        /// </summary>
        public string GetOsNameAndVersion()
        {
            return RuntimeInformation.OSDescription;
        }
    }
}
