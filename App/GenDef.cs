namespace App
{
    public static class GenDef
    {
        /// <summary>
        /// The RF channels the forms offer, as ControlProfile lists them.
        /// </summary>
        public static int[] RfChannels_Allowed => new ControlProfile().RfChannels_Allowed;
    }
}
