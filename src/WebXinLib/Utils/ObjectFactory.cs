using WebXinLib.Db;

namespace WebXinLib.Utils
{
    /// <summary>
    /// 数据访问对象的唯一入口
    /// </summary>
    public class ObjectFactory
    {
        /// <summary>
        /// The one instance. The DAOs hold no fields, so a single copy of each serves every
        /// request.
        /// </summary>
        public static readonly ObjectFactory Instance = new ObjectFactory();

        private ObjectFactory()
        {
        }

        public MemberDao GetMemberDao { get; } = new MemberDao();
        public MemberConfDao GetMemberConfDao { get; } = new MemberConfDao();
        public MemberKeysDao GetMemberKeysDao { get; } = new MemberKeysDao();
        public MemberMenuDao GetMemberMenuDao { get; } = new MemberMenuDao();
        public AppDao GetAppDao { get; } = new AppDao();
        public DzpDao GetDzpDao { get; } = new DzpDao();
    }
}
