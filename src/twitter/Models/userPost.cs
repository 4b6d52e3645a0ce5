/*
 * Pairs one u with a list of t as one object.
 */
using System.Collections.Generic;
using System.Web;

namespace twitter.Models
{
    public class userPost
    {
        public u user { get; set; }
        public List<t> posts { get; set; }
    }
}
