/*
 * Hands out one shared connection, created on the first GetInstance call and reused by every later
 * call.
 */
namespace EasyNet
{
    public class GSLinker : NetConnection
    {
        private static GSLinker m_instance;
        
        public GSLinker()
        {
        }

        public static GSLinker GetInstance()
        {
            if (m_instance == null)
            {
                m_instance = new GSLinker();
            }
            return m_instance;
        }

    }
}
