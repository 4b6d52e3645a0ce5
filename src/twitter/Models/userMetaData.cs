/*
 * Declares Required rules for uname, pwd, fname, dob and city, each with its own message; only
 * presence is checked, and dob is a plain string.
 */
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace twitter.Models
{
    public class userMetaData
    {

        [Required(ErrorMessage ="User name is required")]
        public string uname { get; set; }
        [Required(ErrorMessage ="password is required")]
        public string pwd { get; set; }
        [Required(ErrorMessage ="Full name is required")]
        public string fname { get; set; }
        [Required(ErrorMessage ="Date of birth is required")]
        public string dob { get; set; }
        [Required(ErrorMessage ="City is required")]
        public string city { get; set; }
    }
}
