/*
 * Declares a delegate type for parameterless events with no return value.
 */
namespace FenriVo
{
	public delegate void EmptyEventHandler();

}
