/*
 * Plain entity classes, each mapped to one table; Id is the key by Entity Framework convention,
 * and uid and fid hold user Ids.
 */
using System.ComponentModel.DataAnnotations;

namespace twitter.Models
{
    /// <summary>
    /// u takes its validation rules from userMetaData, and SaveChanges enforces them; the tests
    /// expect a save without a city to be rejected.
    /// </summary>
    [MetadataType(typeof(userMetaData))]
    public class u
    {
        public int Id { get; set; }
        public string uname { get; set; }
        public string pwd { get; set; }
        public string fname { get; set; }
        public string hint { get; set; }
        /// <summary>
        /// Stored as free text, so nothing here checks its format.
        /// </summary>
        public string dob { get; set; }
        public string city { get; set; }
    }

    public class t
    {
        public int Id { get; set; }
        public int uid { get; set; }
        public string tweet { get; set; }
    }

    public class following
    {
        public int Id { get; set; }
        public int uid { get; set; }
        public int fid { get; set; }
    }

    public class follower
    {
        public int Id { get; set; }
        public int uid { get; set; }
        public int fid { get; set; }
    }
}
