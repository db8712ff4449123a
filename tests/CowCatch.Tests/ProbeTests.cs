using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CowCatch;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Xunit;
using Xunit.Abstractions;

public class ProbeTests
{
    readonly ITestOutputHelper output;
    public ProbeTests(ITestOutputHelper output) { this.output = output; }

    [Fact]
    public void Probe()
    {
        foreach (var f in typeof(AudioCategory).GetFields(BindingFlags.Instance|BindingFlags.NonPublic|BindingFlags.Public)) output.WriteLine("cat field " + f.Name + " : " + f.FieldType.Name);
        foreach (var f in typeof(Cue).GetProperties()) output.WriteLine("cue prop " + f.Name);
        var game = new CowCatchGame();
        bool exiting = false;
        game.Exiting += (s, e) => exiting = true;
        var sm = game.Components.OfType<ScreenManager>().Single();
        var keys = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.Static|BindingFlags.NonPublic).GetValue(null);
        var sw = System.Diagnostics.Stopwatch.StartNew();
        while (!(sm.GetScreens().Last() is GameStartScreen) ) game.RunOneFrame();
        output.WriteLine("to start ms=" + sw.ElapsedMilliseconds);
        for (int i = 0; i < 40; i++) game.RunOneFrame();
        keys.Add(Keys.Enter); game.RunOneFrame(); keys.Remove(Keys.Enter);
        for (int i = 0; i < 60; i++) game.RunOneFrame();
        output.WriteLine("screens=" + string.Join(",", sm.GetScreens().Select(s => s.GetType().Name + ":" + s.ScreenState)));
        keys.Add(Keys.Escape); game.RunOneFrame(); keys.Remove(Keys.Escape);
        for (int i = 0; i < 30; i++) game.RunOneFrame();
        keys.Add(Keys.Enter); game.RunOneFrame(); keys.Remove(Keys.Enter);
        for (int i = 0; i < 5; i++) game.RunOneFrame();
        output.WriteLine("exiting=" + exiting + " screens=" + string.Join(",", sm.GetScreens().Select(s => s.GetType().Name + ":" + s.ScreenState)));
        game.Dispose();
    }
}
