/*
 * Callback the pipe server raises when a client sends the quit command.
 */
namespace QuareFen.Core;

public delegate void ReceivedQuitCommandDelegate();
