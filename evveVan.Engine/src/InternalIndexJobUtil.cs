/*
 * Empty internal class with a parameterless constructor and no state.
 */
using evveVan.Engine;
internal class InternalIndexJobUtil
{
	public InternalIndexJobUtil()
	{
	}
}
