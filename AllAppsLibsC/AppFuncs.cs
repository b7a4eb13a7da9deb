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
            string FileLocationName = Assembly.GetExecutingAssembly().Location;
            return FileLocationName;
        }

        /// <summary>
        ///     Get the Operating System Name and Version:
        /// </summary>
        public string GetOsNameAndVersion()
        {
            var OsNamePlusVer = RuntimeInformation.OSDescription;
            return OsNamePlusVer;
        }
    }
}
