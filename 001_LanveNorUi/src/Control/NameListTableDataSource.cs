/*
 * Turns a list of names into AdjustModeSetting objects held in an ObservableCollection for
 * binding, preselects one of them, and removes entries through DeleteCommand.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Microsoft.Maui.Controls;

namespace LanveNor.Ui.Control
{
    public class AdjustModeSetting
    {
        public string Name { get; set; }
    }

    public class NameListTableDataSource : INotifyPropertyChanged
    {
        private readonly IList<AdjustModeSetting> source;
        private AdjustModeSetting selectedSetting;

        public ObservableCollection<AdjustModeSetting> Settings { get; private set; }
        public AdjustModeSetting SelectedSetting
        {
            get => selectedSetting;
            set
            {
                if (selectedSetting != value)
                {
                    selectedSetting = value;
                }
            }
        }

        /// <summary>
        /// Each read builds a new Command that calls RemoveSetting with the bound setting.
        /// </summary>
        public ICommand DeleteCommand => new Command<AdjustModeSetting>(RemoveSetting);

        public NameListTableDataSource(List<string> names)
        {
            source = new List<AdjustModeSetting>();

            foreach (var name in names)
            {
                AdjustModeSetting setting = new AdjustModeSetting();
                setting.Name = name;
                source.Add(setting);
            }

            Settings = new ObservableCollection<AdjustModeSetting>(source);
            // Picks the fourth entry. Example: names A, B, C, D, E select D; fewer than four names
            // give null.
            SelectedSetting = Settings.Skip(3).FirstOrDefault();
            // The setter raises no change notice, so the constructor raises it here.
            OnPropertyChanged(nameof(SelectedSetting));
        }

        private void RemoveSetting(AdjustModeSetting setting)
        {
            // Removes the entry only from Settings; the source list still holds it.
            if (Settings.Contains(setting))
            {
                Settings.Remove(setting);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
