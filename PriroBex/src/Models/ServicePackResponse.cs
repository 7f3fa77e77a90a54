/*
 * Shape of a service pack reply, with lower-case member names: a status and message, the
 * customer's email and mobile number, a list of certificate profiles that each have a long id and
 * a name, and a list of validity times that each have a name and an integer value.
 */
using System.Collections.Generic;

namespace PriroBex.Models
{
    public class ServicePackResponse
    {
        public string status { get; set; }
        public string message { get; set; }
        public Customer customer { get; set; }
        public CertificateProfileList certProfile { get; set; }
        public TimeValidityList validatyTime { get; set; }
    }
    public class Customer
    {
        public string cstmrEmail { get; set; }
        public string cstmrMobileNumber { get; set; }
    }
    public class CertProfile
    {
        public long id { get; set; }
        public string name { get; set; }
    }
    public class CertificateProfileList
    {
        public List<CertProfile> listCertificateProfile { get; set; }
    }
    public class TimeValidity
    {
        public string name { get; set; }
        public int value { get; set; }
    }
    public class TimeValidityList
    {
        public List<TimeValidity> listValidity { get; set; }
    }
}
