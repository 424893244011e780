/*
 * Wraps a value together with a list of validation rules and exposes the outcome through change
 * notifications for data binding. Setting Value only raises a notification and does not run the
 * rules. Callers must call Validate to refresh Errors and IsValid. Validate runs every rule
 * against the current value and collects the messages of the failing ones.
 */
using EvteNo.Validations.Interfaces;
using System.Runtime.CompilerServices;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;

namespace EvteNo.Validations
{
    public class ValidatableObject<T> : INotifyPropertyChanged, IValidity
    {
        #region Fields

        private bool _isValid = true;
        private T _value;

        #endregion

        #region Ctors

        public ValidatableObject()
        {
        }

        #endregion Ctors

        #region Properties

        public ObservableCollection<IValidationRule<T>> Validations { get; } = new ObservableCollection<IValidationRule<T>>();


        public List<string> Errors { get; } = new List<string>();

        public T Value
        {
            get => _value;

            set
            {
                // Comparing first means assigning an equal value raises no notification.
                if (!EqualityComparer<T>.Default.Equals(_value, value))
                {
                    _value = value;
                    OnPropertyChanged(nameof(Value));
                }
            }
        }

        public bool IsValid
        {
            get => _isValid;
            set
            {
                if (_isValid != value)
                {
                    _isValid = value;
                    OnPropertyChanged(nameof(IsValid));
                }
            }
        }

        #endregion Properties

        #region Methods

        public bool Validate()
        {
            // Cleared first so messages from an earlier call do not pile up.
            Errors.Clear();

            foreach (var item in Validations)
            {
                // A failing rule with a blank or null message adds nothing, so it cannot make the
                // object invalid.
                if (!item.Check(Value) && !string.IsNullOrWhiteSpace(item.ValidationMessage))
                {
                    Errors.Add(item.ValidationMessage);
                }
            }

            // For example, two failing rules that both have messages give Errors.Count 2 and
            // IsValid false.
            IsValid = !(Errors.Count > 0);
            // Errors is a plain list changed in place, so this notification is what tells bindings
            // to read it again.
            OnPropertyChanged(nameof(Errors));

            return IsValid;
        }

        #region Property changed impl

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
        }

        #endregion Property changed impl

        #endregion Methods
    }
}
