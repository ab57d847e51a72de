using Android.OS;
using System.Collections.Generic;
using LanvoDex.Passenger;

namespace TalraTix
{
    /// <summary>
    /// Result of inviting a driver; the fare and limit fields apply only when the invitation
    /// succeeded, and ErrorNo with ErrorMsg describe the failure otherwise.
    /// </summary>
    public class DriverInvitationResults
    {
        public bool MessageSent {get;set;}
        public bool NewDriver { get; set; }
        public long AffiliateDriverID { get; set; }
        public string DriverCell { get; set; }
        public long DriverID { get; set; }

  
        public decimal Discount { get; set; }           //Discount percentage for this rider
        public decimal StartingFare { get; set; }       //Initial meter charge
        public decimal ChargeMaxAmount { get; set; }    //Max amount of credit card charge for ride + gratuity
        public decimal DriverMaxGratuity { get; set; }  //Max amount Driver will accept as gratuity

        /// <summary>
        /// May hold one fee or two, depending on whether an airport fee applies.
        /// </summary>
        public List<MelvaVoFee> TPFeesList { get; set; }   //Standard TPFee + AirportFee when applicable

        public int ErrorNo { get; set; }
        public string ErrorMsg { get; set; }
    }
}
