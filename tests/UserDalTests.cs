/*
 * Integration tests that run userDAL against the real configured database, plus a check that
 * application start registers the error filter. Each test makes fresh users with unique names, so
 * rows left by earlier runs never collide, and nothing is cleaned up. Rows that userDAL cannot
 * create are inserted through Add, and results are read back through a new context so they come
 * from the database.
 */
using System;
using System.Data.Entity.Validation;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using twitter;
using twitter.Models;
using Xunit;

public class UserDalTests
{
    readonly userDAL dal = new userDAL();

    u NewUser()
    {
        // A 32-hex-digit Guid keeps every name unique, and every other field is filled so
        // validation passes.
        var user = new u { uname = Guid.NewGuid().ToString("N"), pwd = "pw", fname = "Ann Lee", hint = "pet", dob = "2000-01-02", city = "Oslo" };
        // Later tests read user.Id, so they rely on signUp saving this instance and on Entity
        // Framework filling in its generated key.
        Assert.True(dal.signUp(user));
        return user;
    }

    static void Add(object row)
    {
        using (var db = new Database1Entities())
        {
            // Set(Type) picks the table from the row's runtime type, so one helper serves both
            // following and follower.
            db.Set(row.GetType()).Add(row);
            db.SaveChanges();
        }
    }

    [Fact]
    public void SignUpSavesANewUserAndRefusesATakenName()
    {
        var user = NewUser();
        Assert.True(new Database1Entities().u.Any(x => x.uname == user.uname));
        Assert.False(new userDAL().signUp(new u { uname = user.uname, pwd = "x", fname = "x", dob = "x", city = "x" }));
    }

    [Fact]
    public void SignUpRefusesAUserMissingARequiredFieldWithItsMessage()
    {
        var user = new u { uname = Guid.NewGuid().ToString("N"), pwd = "pw", fname = "Ann", dob = "2000-01-02" };
        var e = Assert.Throws<DbEntityValidationException>(() => dal.signUp(user));
        Assert.Equal("City is required", e.EntityValidationErrors.Single().ValidationErrors.Single().ErrorMessage);
        // The failed save must leave the name free, so checkUserName still reports it as
        // available.
        Assert.True(new userDAL().checkUserName(user));
    }

    [Fact]
    public void VerifyNeedsTheRightNameAndPassword()
    {
        var user = NewUser();
        Assert.True(dal.verify(new u { uname = user.uname, pwd = "pw" }));
        // Password matching is case-sensitive: "PW" does not match the stored "pw".
        Assert.False(dal.verify(new u { uname = user.uname, pwd = "PW" }));
        Assert.False(dal.verify(new u { uname = user.uname + "x", pwd = "pw" }));
    }

    [Fact]
    public void CheckUserNameIsTrueUntilTheNameIsTaken()
    {
        var user = NewUser();
        // checkUserName returns true while the name is free and false once a user holds it.
        Assert.False(dal.checkUserName(user));
        Assert.True(dal.checkUserName(new u { uname = user.uname + "x" }));
    }

    [Fact]
    public void PostIsStoredForItsUser()
    {
        var user = NewUser();
        dal.post(new t { uid = user.Id, tweet = "hello" });
        Assert.Equal("hello", new Database1Entities().t.Single(x => x.uid == user.Id).tweet);
    }

    [Fact]
    public void GetAllPostsReturnsOnlyThatUsersPosts()
    {
        var a = NewUser();
        var b = NewUser();
        dal.post(new t { uid = a.Id, tweet = "a1" });
        dal.post(new t { uid = b.Id, tweet = "b1" });
        dal.post(new t { uid = a.Id, tweet = "a2" });
        Assert.Equal(new[] { "a1", "a2" }, dal.getAllPosts(a.Id).Select(x => x.tweet).OrderBy(x => x));
    }

    [Fact]
    public void DeletePostRemovesItAndThrowsForAnUnknownId()
    {
        var user = NewUser();
        var p = new t { uid = user.Id, tweet = "bye" };
        dal.post(p);
        dal.deletepost(p.Id);
        Assert.Empty(new userDAL().getAllPosts(user.Id));
        // A second delete of the same Id finds no row and must throw.
        Assert.Throws<InvalidOperationException>(() => dal.deletepost(p.Id));
    }

    [Fact]
    public void ReturnIdGivesTheUsersId()
    {
        var user = NewUser();
        Assert.Equal(user.Id, new userDAL().returnId(user.uname));
    }

    [Fact]
    public void EditProfileReplacesTheEditableFields()
    {
        var user = NewUser();
        // uname is left null here, and the check below expects the stored name to be unchanged, so
        // editProfile1 copies only the other fields.
        new userDAL().editProfile1(new u { Id = user.Id, fname = "Bo", pwd = "new", hint = "car", dob = "1999", city = "Rome" });
        var saved = new Database1Entities().u.Single(x => x.Id == user.Id);
        Assert.Equal(new[] { user.uname, "Bo", "new", "car", "1999", "Rome" },
            new[] { saved.uname, saved.fname, saved.pwd, saved.hint, saved.dob, saved.city });
    }

    [Fact]
    public void FollowingListsTheUsersThatUserFollows()
    {
        var a = NewUser();
        var b = NewUser();
        var c = NewUser();
        // A following row with uid a and fid b means a follows b; the row where c follows a must
        // not be listed.
        Add(new following { uid = a.Id, fid = b.Id });
        Add(new following { uid = c.Id, fid = a.Id });
        Assert.Equal(new[] { b.uname }, dal.following(a.Id).Select(x => x.uname));
    }

    [Fact]
    public void UnfollowRemovesOnlyThatRow()
    {
        var a = NewUser();
        var b = NewUser();
        var c = NewUser();
        Add(new following { uid = a.Id, fid = b.Id });
        Add(new following { uid = a.Id, fid = c.Id });
        dal.unfollow(a.Id, b.Id);
        Assert.Equal(new[] { c.Id }, new Database1Entities().followings.Where(x => x.uid == a.Id).Select(x => x.fid));
    }

    [Fact]
    public void FollowersListsThatUsersFollowers()
    {
        var a = NewUser();
        var b = NewUser();
        var c = NewUser();
        // In follower rows uid is the user being followed and fid the follower, so b is a's only
        // follower.
        Add(new follower { uid = a.Id, fid = b.Id });
        Add(new follower { uid = b.Id, fid = c.Id });
        Assert.Equal(new[] { b.uname }, dal.followers(a.Id).Select(x => x.uname));
    }

    [Fact]
    public void ReturnHintGivesTheHintOrNullForAnUnknownId()
    {
        var user = NewUser();
        Assert.Equal("pet", dal.returnHint(user.Id));
        // Id 0 is expected to match no user, which gives null rather than an exception.
        Assert.Null(dal.returnHint(0));
    }

    [Fact]
    public void SearchNameFindsTheNameOrSaysNoDataFound()
    {
        var user = NewUser();
        Assert.Equal(user.uname, dal.searchname(new u { uname = user.uname }));
        // An unknown name yields the literal "No data found" rather than null.
        Assert.Equal("No data found", dal.searchname(new u { uname = user.uname + "x" }));
    }
}

public class StartTests
{
    [Fact]
    public void StartMakesHandleErrorGlobal()
    {
        // Application_Start is protected, so reflection calls it on a bare instance without a web
        // host.
        typeof(MvcApplication).GetMethod("Application_Start", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(new MvcApplication(), null);
        // The filter lands in the static GlobalFilters collection, which the whole process shares.
        Assert.Contains(GlobalFilters.Filters, f => f.Instance is HandleErrorAttribute);
    }
}
