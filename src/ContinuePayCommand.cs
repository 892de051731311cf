/*
 * Runs the base macro command's execution for each notification it receives.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class ContinuePayCommand : MacroCommand
{
	public override void Execute (INotification notification)
	{
		base.Execute (notification);
		Packet packet = notification.Body as Packet;
	}
}
