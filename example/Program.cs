/*
 * Loads a unit from the JSON settings file named by the first argument, prints it, assigns the
 * second argument twice while reporting changes, then saves and prints the file.
 */
#:project ../src/Chemistry_Tools.Core.csproj
#:property PublishAot=false
using System.Text.Json;
using Chemistry_Tools.Core.Settings;

var settings = new UnitSettings(args[0]);
Console.WriteLine($"Read: {settings.Unit}");
settings.PropertyChanged += (sender, e) => Console.WriteLine($"Changed: {e.PropertyName} = {settings.Unit}");
settings.Unit = args[1];
// The repeated identical assignment shows whether the change event fires again when the value does
// not change.
settings.Unit = args[1];
await settings.Save();
Console.WriteLine(File.ReadAllText(args[0]));

record UnitData(string Unit);

class UnitSettings : SettingsBase<UnitData>
{
    private string _unit;

    public UnitSettings(string filePath) : base(filePath, new JsonSerializerOptions())
    {
        _unit = Parse().Unit;
    }

    public string Unit
    {
        get => _unit;
        set => RaiseIfPropertyChanged(ref _unit, value);
    }

    protected override Task _Save(FileStream fileStream) => JsonSerializer.SerializeAsync(fileStream, new UnitData(Unit));
}
