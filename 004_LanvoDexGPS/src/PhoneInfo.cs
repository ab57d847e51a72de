namespace LanvoDex
{
    /// <summary>
    /// What the app knows about the phone it runs on and its rider.
    /// </summary>
    public static class PhoneInfo
    {
        public static string PushMessageRegistrationID { get; set; }
        public static string DevicePhoneNo { get; set; }
        public static string Manufacturer { get; set; }
        public static string Model { get; set; }
        public static string OSVersion { get; set; }
        public static string CarrierName { get; set; }
        public static string SerialNo { get; set; }
        public static string PassengerCell { get; set; }
        public static string EMail { get; set; }
        public static bool AskForPromoCode { get; set; }
        public static double AppVersion { get; set; }
    }
}
