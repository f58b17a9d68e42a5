/*
 * Tests a JSON-backed unit settings class. One test checks that saving over a longer existing file
 * still parses back to the new value. The other checks that assigning the same unit twice gives
 * one change notification, followed by the callback.
 */
using System.Text.Json;
using Chemistry_Tools.Core.Settings;
using Xunit;

public record Data(string Unit);

public class UnitSettings : SettingsBase<Data>
{
    private string _unit = "";
    public Action<string>? OnChange;

    public UnitSettings(string filePath) : base(filePath, new JsonSerializerOptions()) { }

    public string Unit
    {
        get => _unit;
        set => RaiseIfPropertyChanged(ref _unit, value, doIfChanged: OnChange);
    }

    protected override Task _Save(FileStream fileStream) => JsonSerializer.SerializeAsync(fileStream, new Data(Unit));
}

public class SettingsTests
{
    [Fact]
    public async Task SaveOverLongerFileThenParseGivesNewValue()
    {
        var path = Path.GetTempFileName();
        // Deleting the fresh temp file makes the first Parse hit a missing file.
        File.Delete(path);
        ISettings<Data> settings = new UnitSettings(path) { Unit = "g" };
        Assert.Throws<FileNotFoundException>(() => settings.Parse());
        // This JSON is longer than what Save writes, so leftover bytes would break the later Parse
        // unless Save replaces the whole content.
        File.WriteAllText(path, "{\"Unit\":\"micromol per litre\"}");
        Assert.Equal("micromol per litre", settings.Parse().Unit);
        await settings.Save();
        Assert.Equal(new Data("g"), settings.Parse());
        File.Delete(path);
    }

    [Fact]
    public void SetterRaisesOnceForNewValueThenRunsCallback()
    {
        var log = new List<string>();
        var settings = new UnitSettings("unused.json");
        settings.OnChange = value => log.Add("done " + value);
        settings.PropertyChanged += (sender, e) => log.Add(e.PropertyName + " " + settings.Unit);
        settings.Unit = "mol";
        settings.Unit = "mol";
        Assert.Equal(new[] { "Unit mol", "done mol" }, log);
    }
}
