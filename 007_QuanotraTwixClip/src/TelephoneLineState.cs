/*
 * Line states of the telephone; TwixClipAbsent stands for no usable device, and Unknown is the
 * default.
 */
namespace Quanotra.TwixClip
{
	public
	enum TelephoneLineState
	{
		Unknown,
		Disconnected,
		Connected,
		TwixClipAbsent
	}
}
