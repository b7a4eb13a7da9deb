namespace GlobalLibs
{
    /// <summary>
    /// Because these are const fields, their values are copied into each referencing assembly at
    /// compile time, so changing one means rebuilding every project that uses it.
    /// </summary>
    public static class Constants
    {
        public const int DefaultRFChannel = 13;
        public const int DefaultSID = 1;
        public const int DefaultNID = 0;
        public const int _SECURITY_CONSTANT = 15;
        public const byte _NET_KEY = 0x99;
        public const string _DefaultAdminPassword = "1000";
        public const string _MANUFACTURER_PASS = "2444";
        public const int _DEFAULT_BATTERY_CUTOFF_DEBOUNCE = 0;
        public const int _DEFAULT_EMERGENCY_DEBOUNCE = 0;        // 0s
        public const int _DEFAULT_TEST_DEBOUNCE = 0;             // 0s
        /// <summary>
        /// The default of 3 falls within the 0 to 10 range set by the two constants below.
        /// </summary>
        public const int _DEFAULT_FAULT_DEBOUNCE = 3;            // 30s

        public const int _MIN_FAULT_DEBOUNCE = 0;                // 0s
        public const int _MAX_FAULT_DEBOUNCE = 10;               // 100s

        /// <summary>
        /// The default of 10800 falls within the 620 to 20000 range set by the next two constants.
        /// </summary>
        public const int _DEFAULT_TIMEOUT_COUNTER_LIMIT = 10800;
        public const int _MIN_TIMEOUT_COUNTER_LIMIT = 620;
        public const int _MAX_TIMEOUT_COUNTER_LIMIT = 20000;

        /// <summary>
        /// All three RSSI values are negative, and the default of -92 falls between -94 and -90.
        /// </summary>
        public const int _DEFAULT_RSSI_LEVEL_LIMIT_TO_REPORT = -92;
        public const int _MIN_RSSI_LEVEL_LIMIT_TO_REPORT = -94;
        public const int _MAX_RSSI_LEVEL_LIMIT_TO_REPORT = -90;

        /// <summary>
        /// Only bounds are defined here for the devices-per-gateway limit, with no default value.
        /// </summary>
        public const int _MIN_DEVICES_PER_GATEWAY_MAX_LIMIT = 0;
        public const int _MAX_DEVICES_PER_GATEWAY_MAX_LIMIT = 1000;

        public const int CONST_LAMP_TEST_TIMEMAX = 960;
        public const int CONST_BATTERY_TEST_TIMEMAX = 900;
        public const int CONST_AUTODETECTION_TIMEMAX_TELA = 180;
        public const int CONST_AUTODETECTION_TIMEMAX_GR7600 = 180;
        /// <summary>
        /// 60 * 8 is evaluated at compile time to 480, and the next line's 60 * 5 to 300.
        /// </summary>
        public const int CONST_NETWORK_SETUP_TIMEMAX = 60 * 8;
        public const int CONST_SPECTRUM_ANALYSIS_TIMEMAX = 60 * 5; /* 5 minutes */
        public const int CONST_FORCED_EMERGENCY_TIMEMAX = 200; /* in seconds */
    }
}
