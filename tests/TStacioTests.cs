/*
 * Tests tutorial steps made with TStacio.Make. Fruit builds an object whose FSocket carries a
 * type, and each test moves steps on by right-click presses, elapsed frames or direct GMessenger
 * broadcasts. The checks cover step states, the displayed bubble, targets, milestones and the
 * TutorialEnd event.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using State = TStacio.TStacioState;

public class TStacioTests
{
	static GameObject Fruit(FruitType type)
	{
		GameObject fruit = new GameObject("Fruit");
		fruit.AddComponent<FSocket>().swapType = type;
		return fruit;
	}

	[Fact]
	public void RightClicksAdvanceAChainUntilTutorialEnd()
	{
		Program.Load();
		List<GameObject> ended = new List<GameObject>();
		// The listener is registered with T as GameObject, so only broadcasts with a GameObject
		// argument reach ended.
		GMessenger.AddListener<GameObject>(GameEvent.TutorialEnd, ended.Add);
		TStacio first = TStacio.Make(null, "One");
		TStacio second = TStacio.Make(first, "Two");
		Program.Run(0.05f);
		Assert.Equal(State.Displaying, first.state);
		Assert.Equal(HintIcon.RMB, first.display.icontype);
		// After the first frame only the head of the chain shows. The step made after it stays
		// dormant.
		Assert.Equal(State.Dormant, second.state);

		// Mouse1 is Mouse0 plus 1, so Input.GetMouseButtonDown(1) is true during the next frame
		// and Tutorial broadcasts TutorKeyDown.
		Host.Press(KeyCode.Mouse1);
		Program.Run(0.05f);
		Assert.Equal(State.Removing, first.state);
		Assert.Equal(State.Displaying, second.state);
		Assert.DoesNotContain(second.gameObject, ended);
		Host.Press(KeyCode.Mouse1);
		// 22 frames give the second step time to finish. Its bubble must then be destroyed and the
		// waiting list empty.
		Program.Run(1.1f);
		Assert.Contains(second.gameObject, ended);
		Assert.Empty(Tutorial.ME.waitingForTutorKey);
		Assert.False(second.display);
	}

	[Fact]
	public void TimeLimitsEndSteps()
	{
		Program.Load();
		TStacio idle = TStacio.Make(null, "Idle", GameEvent.Null, GameEvent.Null);
		TStacio timed = TStacio.Make(null, "Timed", false, 3);
		Host.Press(KeyCode.Mouse1);
		// 58 frames, then 4 more. The checks bracket the timed step's 3 s limit between 2.9 and
		// 3.1 s.
		Program.Run(2.9f);
		Assert.Equal(State.Displaying, timed.state);
		Program.Run(0.2f);
		Assert.Equal(State.Removing, timed.state);
		// The idle step is expected to be displaying at 9.9 s and removing at 10.1 s.
		Program.Run(6.8f);
		Assert.Equal(State.Displaying, idle.state);
		Program.Run(0.2f);
		Assert.Equal(State.Removing, idle.state);
	}

	[Fact]
	public void FruitEventsNeedTheStepsFruitType()
	{
		Program.Load();
		GameObject apple = Fruit(FruitType.Apple), pear = Fruit(FruitType.Pear);
		TStacio step = TStacio.Make(null, "Swap", GameEvent.FruitSwapped, GameEvent.FruitActed);
		step.fruitType = FruitType.Pear;
		// Broadcast calls handlers at once, so the state can be checked without running a frame.
		// An apple does not match the step's Pear.
		GMessenger.Broadcast(GameEvent.FruitSwapped, apple);
		Assert.Equal(State.Awake, step.state);
		GMessenger.Broadcast(GameEvent.FruitSwapped, pear);
		Assert.Equal(State.Displaying, step.state);

		// Once the type changes to Apple, the act event no longer matches until acceptAnyFruitType
		// is set.
		pear.GetComponent<FSocket>().swapType = FruitType.Apple;
		GMessenger.Broadcast(GameEvent.FruitActed, pear);
		Assert.Equal(State.Displaying, step.state);
		step.acceptAnyFruitType = true;
		GMessenger.Broadcast(GameEvent.FruitActed, pear);
		Assert.Equal(State.Removing, step.state);
	}

	[Fact]
	public void OnlyTheTargetEndsAStepUnlessAnyDispatcherIsAccepted()
	{
		Program.Load();
		GameObject a = Fruit(FruitType.Apple), b = Fruit(FruitType.Apple);
		TStacio step = TStacio.Make(null, "Act", GameEvent.FruitSwapped, GameEvent.FruitActed);
		GMessenger.Broadcast(GameEvent.FruitSwapped, a);
		// The swap made a the step's target, so an act by b leaves it displaying.
		GMessenger.Broadcast(GameEvent.FruitActed, b);
		Assert.Equal(State.Displaying, step.state);
		GMessenger.Broadcast(GameEvent.FruitActed, a);
		Assert.Equal(State.Removing, step.state);

		TStacio any = TStacio.Make(null, "Any", GameEvent.FruitSwapped, GameEvent.FruitActed);
		any.acceptAnyDispatcher = true;
		GMessenger.Broadcast(GameEvent.FruitSwapped, a);
		GMessenger.Broadcast(GameEvent.FruitActed, b);
		// With acceptAnyDispatcher set, b's act ends the step even though a made the swap.
		Assert.Equal(State.Removing, any.state);
	}

	[Fact]
	public void NextStepsInheritTheTargetAndCallTheirMilestone()
	{
		Program.Load();
		GameObject fruit = Fruit(FruitType.Apple);
		int reached = 0;
		TStacio first = TStacio.Make(null, "First", GameEvent.FruitSwapped, GameEvent.FruitActed);
		// Passing true is expected to make this step inherit the previous step's target.
		TStacio heir = TStacio.Make(first, "Heir", true);
		TStacio other = TStacio.Make(heir, "Other");
		heir.milestone = () => reached++;
		GMessenger.Broadcast(GameEvent.FruitSwapped, fruit);
		Assert.Equal(0, reached);
		// The milestone runs once, when the act ends the first step and the heir starts. The
		// heir's bubble then sits on the fruit.
		GMessenger.Broadcast(GameEvent.FruitActed, fruit);
		Assert.Equal(1, reached);
		Assert.Same(fruit.transform, heir.display.host);

		Host.Press(KeyCode.Mouse1);
		Program.Run(0.05f);
		// The step made without true does not inherit the target and takes Overlord's object
		// instead.
		Assert.Same(Overlord.ME.gameObject, other.target);
	}
}
