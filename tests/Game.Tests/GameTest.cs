using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using AppStore;
using Common;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a fresh engine and a fresh game context, with the example's levels and an empty
/// save folder; what the game prints is kept in Output.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected const float Dt = 1f / 30f;
    private readonly StringWriter mOutput = new StringWriter();
    private readonly TextWriter mConsole = Console.Out;

    protected GameTest()
    {
        PlayerLoop.Reset();
        Scenes.Register();
        typeof(ServiceLocator<GameContext>).GetField("mInstance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        foreach (string flag in new[] { "Ready", "LoadingInProgress" })
            typeof(LoadingMgr).GetField(flag, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        Localization.instance.currentLanguage = "English";
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid());
        Application.platform = RuntimePlatform.LinuxPlayer;
        MotionSkeleton.activity = 0f;
        MotionSkeleton.permissionRequests = 0;
        Debug.errorCount = 0;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        typeof(BKMessageBox).GetField("OnMessageBoxResult", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        Console.SetOut(mOutput);
    }

    public void Dispose()
    {
        Console.SetOut(mConsole);
        if (Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
    }

    protected string Output { get { return mOutput.ToString(); } }

    internal static GameContext Context { get { return ServiceLocator<GameContext>.Instance; } }

    internal static GameModeProgress Progress { get { return Context.GlobalDataMgr.GetGameModeProgress(); } }

    /// <summary>Buys the full game through the game's purchase, from the paying store that only the tests hold.</summary>
    internal static void BuyFullGame()
    {
        Context.Store.Service = new PayingStore();
        Context.BuyFullGame(() => { }, () => { });
    }

    /// <summary>Starts as the example does: a mode that the saved progress keeps locked starts the menu.</summary>
    protected static T Boot<T>(string gameMode) where T : GameMode
    {
        Scenes.BuildEntryPoint(gameMode);
        return (T)Scenes.WaitForGameMode();
    }

    protected static void Click(GameObject button)
    {
        button.SendMessage("OnClick");
        PlayerLoop.Frame(Dt);
    }

    protected static void Run(float seconds) { PlayerLoop.Run(seconds, Dt); }

    /// <summary>Runs frames until the game mode is in a state of type T.</summary>
    protected static T RunUntil<T>(GameMode mode, float limit = 120f) where T : GameState
    {
        for (float t = 0f; t < limit && !(mode.GetCurrentState() is T); t += Dt) PlayerLoop.Frame(Dt);
        return (T)mode.GetCurrentState();
    }
}

/// <summary>Receives what buttons and checks send upward.</summary>
public class Receiver : MonoBehaviour
{
    public readonly System.Collections.Generic.List<string> Messages = new System.Collections.Generic.List<string>();
    private void GoToNextPage(string page) { Messages.Add("GoToNextPage " + page); }
    private void PlaySound(string sound) { Messages.Add("PlaySound " + sound); }
    private void Okay() { Messages.Add("Okay"); }
    private void Error() { Messages.Add("Error"); }
}

/// <summary>A store that pays: it lives among the tests only.</summary>
internal class PayingStore : IStoreService
{
    public void RequestProducts(string[] productIds, Action<StoreProduct[]> onLoaded) { onLoaded(new StoreProduct[0]); }
    public void Purchase(string productId, Action<string, bool> onDone) { onDone(productId, true); }
}
