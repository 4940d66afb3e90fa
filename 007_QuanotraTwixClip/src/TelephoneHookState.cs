/*
 * Hook states of the telephone; Unknown is the default, zero value.
 */
namespace Quanotra.TwixClip
{
	public
	enum TelephoneHookState
	{
		Unknown,
		OffHook,
		OnHook
	}
}
