/*
 * Stand-in for the native plug-ins' event type: a type only, for the delegates in src/.
 */
namespace UnionAssets.FLE
{
	public class CEvent { }
}
