/*
 * Checks the Manager scene on its own: launches started by buttonStart, the redraw of the static
 * score and vite, how the three meters grow, and the reload and quit buttons. Tests set Manager's
 * static fields directly and then wait for the scene to show them.
 */
using UnityEngine;
using Xunit;

public class ManagerTests : GameTest {

	[Fact]
	public void StartLaunchesTheThreeKindsInTurnAndTheyBounce () {
		Scenes.Load("Manager");
		Said();
		Tap("Trampoline", "MoveLt");
		Tap("_GameManager", "buttonStart");
		Tap("_GameManager", "buttonStart");
		Scenes.Wait(2.5f);
		Assert.InRange(GameObject.Find("ManAlto(Clone)").transform.position.x, 0.1f, 5f);
		Scenes.Wait(6f);
		// Within 8.5 s, the three kinds have burst in the order alto, medio, basso. The basso
		// jumper is then caught moving right off the trampoline at 0.
		Assert.Equal("burst scoppioAlto\nburst scoppioMedio\nburst scoppioBasso\n", Said());
		Assert.InRange(GameObject.Find("ManBasso(Clone)").transform.position.x, 0.1f, 5f);
		Scenes.Wait(0.6f);
		// A further 0.6 s leaves exactly one alto jumper active.
		Assert.Single(Engine.objects, o => o.name == "ManAlto(Clone)" && o.activeSelf);
	}

	[Fact]
	public void ItRedrawsScoreAndLivesAndFillsTheMeters () {
		Scenes.Load("Manager");
		Manager manager = Get<Manager>("_GameManager");
		Manager.score = 7;
		Manager.vite = 2;
		Scenes.Wait(10f);
		Assert.Equal("7", manager.scoreText.text);
		Assert.True(manager.iconVita2.activeSelf);
		Assert.False(manager.iconVita3.activeSelf);
		// After 10 s the meters read about 0.5, 0.29 and 0.17. The last one, close to 10/60, is
		// full at 60.1 s, raising vite from 2 to 3, and reads 0 again 0.1 s later.
		Assert.Equal(new[] { 0.5f, 0.29f, 0.17f }, new[] { manager.easyGame.sliderValue, manager.slowMotion.sliderValue, manager.extraLife.sliderValue }, new Close());
		Scenes.Wait(50.1f);
		Assert.Equal(3, Manager.vite);
		Assert.True(manager.iconVita3.activeSelf);
		Scenes.Wait(0.1f);
		Assert.Equal(0f, manager.extraLife.sliderValue);
	}

	[Fact]
	public void NoLivesStopsTimeThenReStartReloadsAndQuitEnds () {
		Scenes.Load("Manager");
		Manager.vite = 0;
		Scenes.Wait(0.02f);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Get<Manager>("_GameManager").iconVita1.activeSelf);
		Said();
		Tap("_GameManager", "reStart");
		Scenes.Wait(0.02f);
		Assert.Equal("scene Manager\n", Said());
		Scenes.Wait(1f);
		// After the reload tempoGame counts from about zero again, so 1 s of waiting reads close
		// to 1.
		Assert.InRange(Get<Manager>("_GameManager").tempoGame, 0.9f, 1.1f);
		Tap("_GameManager", "buttonQuit");
		Assert.True(Engine.quit);
	}

	/// <summary>
	/// Counts floats as equal within 0.01. GetHashCode is constant, so any hashed lookup falls
	/// through to Equals.
	/// </summary>
	class Close : System.Collections.Generic.IEqualityComparer<float> {
		public bool Equals (float a, float b) { return System.Math.Abs(a - b) < 0.01f; }
		public int GetHashCode (float f) { return 0; }
	}
}
