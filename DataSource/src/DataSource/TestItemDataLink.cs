/*
 * Holds a static Test method whose body is empty, so calling it does nothing.
 */
namespace DataSource
{
	public class TestItemDataLink
	{
	    public static void Test()
	    {
	    
	    }
	}
}
