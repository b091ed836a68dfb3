// Stands in for the save plugin's ES2Types namespace: RaceManager only names it in a using, so one
// empty type lets the namespace resolve.
namespace ES2Types
{
	public class ES2TypesPlaceholder
	{
	}
}
