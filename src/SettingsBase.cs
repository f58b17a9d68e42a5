/*
 * Loads a T from a JSON file and writes settings back to it. Parse deserializes the file with the
 * stored options, and Save deletes the file and hands a fresh write stream to the subclass's
 * _Save. Subclass setters call RaiseIfPropertyChanged to store a value and notify listeners.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace Chemistry_Tools.Core.Settings
{
    public abstract class SettingsBase<T> : ISettings<T>, INotifyPropertyChanged
    {
        private readonly string _filePath;
        private readonly JsonSerializerOptions _options;

        protected SettingsBase(string filePath, JsonSerializerOptions options)
        {
            _filePath = filePath;
            _options = options;
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        public T Parse()
        {
            using (var stream = File.Open(_filePath, FileMode.Open, FileAccess.Read))
            {
                return JsonSerializer.Deserialize<T>(stream, _options)!;
            }
        }

        public async Task Save()
        {
            // OpenOrCreate does not truncate, so deleting first keeps shorter new content from
            // leaving old trailing bytes.
            File.Delete(_filePath);
            using (var stream = File.Open(_filePath, FileMode.OpenOrCreate, FileAccess.Write))
            {
                await _Save(stream);
            }
        }

        protected abstract Task _Save(FileStream fileStream);

        protected void RaiseIfPropertyChanged<P>(
            ref P backingField,
            P newValue,
            [CallerMemberName] string? name = null,
            Action<P>? doIfChanged = null
            )
            where P : IEquatable<P>
        {
            // Equal values return early, so a setter repeating the current value raises no event
            // and no callback.
            if (Object.Equals(backingField, newValue))
            {
                return;
            }
            backingField = newValue;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            // The callback runs only after the field is set and listeners are notified.
            doIfChanged?.Invoke(newValue);
        }
    }
}
