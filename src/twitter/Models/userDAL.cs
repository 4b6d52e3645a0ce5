/*
 * Wraps one Database1Entities context for accounts, posts and follow links, and every write calls
 * SaveChanges at once, so each change is committed on its own. Lookups that use First throw when
 * nothing matches. following and followers first read link rows, then fetch each linked user
 * separately.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Web;

namespace twitter.Models
{
    public interface IUserDal
    {
        bool signUp(u obj);

        bool verify(u obj);
        void post(t p);

        void deletepost(int id);

        int returnId(string name);

        void editProfile1(u obj);

        List<u> following(int id);

        void unfollow(int uid,int fid);

        List<u> followers(int id);

        string returnHint(int id);

        bool checkUserName(u obj);

        List<t> getAllPosts(int id);

        string searchname(u obj);

    }

    public class userDAL : IUserDal
    {
        #region Member
      
        /// <summary>
        /// All methods share this one context, so entities loaded by one call stay tracked for
        /// later calls on the same instance.
        /// </summary>
        Database1Entities dc = new Database1Entities();//db instance created
        #endregion
        #region User Methods
        

       
        /// <summary>
        /// A duplicate uname returns false and saves nothing; otherwise obj is added and committed.
        /// </summary>
        public bool signUp(u obj)
        {
            var l = dc.u.Where(x => x.uname == obj.uname);

            if(l.Count()==0)
            {
                dc.u.Add(obj);
                dc.SaveChanges();
                return true;

            }
            return false;
        }
        //method for login
        public bool verify(u obj)
        {
            // Both uname and pwd must match exactly; any matching row means success.
            var l = dc.u.Where(x => x.uname == obj.uname)
                .Where(y=>y.pwd==obj.pwd);
            if (l.Count() != 0)
            {
                return true;
            }
            return false;

        }
        //method to create post
        public void post(t p)
        {
            dc.t.Add(p);
            dc.SaveChanges();

        }


        //method to delete post
        public void deletepost(int id)
        {
            // First throws when no post has this Id, and then nothing is removed.
            t res = dc.t.First(x => x.Id == id);
            dc.t.Remove(res);
            dc.SaveChanges();
        }

        public int returnId(string name)
        {
            // Throws when no user has this name.
            u res = dc.u.First(x => x.uname == name);
            return res.Id;
        }


        public void editProfile1(u obj)
        {

            // Only these five fields are copied; uname and any other stored values stay as they
            // were.
            u res = dc.u.First(x => x.Id == obj.Id);
            res.fname = obj.fname;
            res.pwd = obj.pwd;
            res.hint = obj.hint;
            res.dob = obj.dob;
            res.city = obj.city;
            dc.SaveChanges();

        }

        public List<u> following(int id)
        {
            // The join on u.Id only drops link rows whose uid has no user; the filter keeps rows
            // whose uid is id. Each fid is then fetched separately, so an fid with no user throws.
            // Example: rows (5,7) and (5,9) for id 5 return users 7 and 9.
            var list = dc.u.Join(dc.followings,
                u => u.Id,
                f => f.uid,
                (u, f) =>new {u=u,f=f})
                .Where(x=>x.f.uid==id)
                .Select(y=>y.f).ToList();

            List<u> res = new List<u>();
            foreach(var i in list)
            {
                res.Add(dc.u.First(x => x.Id == i.fid));
            }
            return res;
            

        }

        public void unfollow(int uid,int fid)
        {
            // Every row matching both ids is removed, so duplicate links go together; with no
            // match nothing changes.
            var l = dc.followings.Where(x => x.uid == uid)
                .Where(x => x.fid == fid);
            foreach(var p in l)
            {
                dc.followings.Remove(p);
            }
            dc.SaveChanges();
            
        }

       

        public List<u> followers(int id)
        {
            // Same shape as following, but over the followers table: rows whose uid is id, mapped
            // to users by fid.
            var list = dc.u.Join(dc.followers,
                 u => u.Id,
                 f => f.uid,
                 (u, f) => new { u = u, f = f })
                 .Where(x => x.f.uid == id)
                 .Select(y => y.f).ToList();
            List<u> res = new List<u>();
            foreach (var i in list)
            {
                res.Add(dc.u.First(x => x.Id == i.fid));
            }
            return res;
        }

        public string returnHint(int id)
        {
            var l = dc.u.Where(x => x.Id == id);
            // Stays null when no user has this id.
            string h= null;
            foreach(var obj in l)
            {
                h = obj.hint;
            }
            return h;
        }

        public bool checkUserName(u obj)
        {
            // True means the name is free, the opposite sense of a match in signUp.
            var l = dc.u.Where(x => x.uname == obj.uname);

            if (l.Count() == 0)
            {
                return true;

            }
            return false;
        }

        public List<t> getAllPosts(int id)
        {
            // An empty list when the user has no posts.
            var l = dc.t.Where(x => x.uid == id).ToList();
            return l;
        }

        public string searchname(u obj)
        {
            var l = dc.u.Where(x => x.uname == obj.uname);
            if(l.Count()!=0)
            {
                u res = l.First(x => x.uname == obj.uname);
                return res.uname;
            }
            else
            {
                // Callers tell a miss from a found name only by comparing against this text.
                return "No data found"; 
            }


        }
        #endregion

    }
}
