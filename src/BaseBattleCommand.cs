/*
 * Abstract base for battle commands that exposes the battle model, the shared action parser and
 * the battle and map view mediators. Each is looked up afresh on every read, so mediator
 * properties can return null.
 */
using UnityEngine;

public abstract class BaseBattleCommand : BaseCommand
{
	protected BaseBattleCommand () : base()
	{
	}
	
	protected BattleModel battleModel
	{
		get
		{
			return modelManager.GetModel<BattleModel> ();
		}
	}
	
	protected BattleActionParser battleActionParser
	{
		get 
		{
			return BattleActionParser.GetInstance ();
		}
	}
	
	protected BattleViewMediator battleViewMediator
	{
		get
		{
			return RetrieveMediator ("BattleViewMediator") as BattleViewMediator;
		}
	}
	
	protected MapViewMediator mapViewMediator
	{
		get
		{
			return RetrieveMediator ("MapViewMediator") as MapViewMediator;
		}
	}
}
