using FA.Global;
using Xunit;

namespace tests
{
    // Opens the connections named in App.config and logs in as admin, as MainApp does, once for
    // the tests of the "db" collection (which run one at a time).
    public class TestDb
    {
        public TestDb()
        {
            Public.CreateConnetion();
            Public.CreatePublic();
            Public.SysID = "PRTran";
            Security.Login("admin", "admin");
            voucherlib.voucherlib.Ma_Ct = "PR1";
        }
    }

    [CollectionDefinition("db", DisableParallelization = true)]
    public class DbCollection : ICollectionFixture<TestDb>
    {
    }
}
