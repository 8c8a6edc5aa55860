/*
 * Declares a parameterless, void-returning delegate type for events that carry no data.
 */
namespace CustomCode
{
	public delegate void EmptyEventHandler();

}
