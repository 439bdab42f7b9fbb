/*
 * Declares one call that hands back the database location as a string.
 */
namespace BrariTor.Interfaces
{
	public interface IPathService
	{
		string GetDatabasePath();
	}
}
