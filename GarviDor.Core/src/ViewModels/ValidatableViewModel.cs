/*
 * Adds per-property validation to login-capable view models. Subclasses register a validator per
 * property name with SetValidator. ValidateProperty or Validate then reads the current property
 * value by reflection and runs the validator. The result updates Errors, which holds only failing
 * properties. IsValid is true exactly when Errors is empty, and a change notification is raised
 * after each check.
 */
using GarviDor.Core.Services;
using GarviDor.Core.Validator;
using MvvmCross.Base;
using MvvmCross.Plugins.Messenger;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace GarviDor.Core.ViewModels
{
    public abstract class ValidatableViewModel : LoginCommonViewModel
    {
        /// <summary>
        /// Keyed by property name. Registering the same property again replaces the earlier
        /// validator.
        /// </summary>
        readonly Dictionary<string, IValidator> _validators;
        public ObservableDictionary<string, string> Errors { get; set; }

        protected ValidatableViewModel(
            IDataSyncService dataSyncService, 
            IScheduleService scheduleService, 
            ILGCodeService lGCodeService,
            IMvxMessenger messenger) : base(dataSyncService, scheduleService, lGCodeService, messenger)
        {
            Errors = new ObservableDictionary<string, string>();
            _validators = new Dictionary<string, IValidator>();
        }

        public bool IsValid => Errors.Count == 0;

        protected void SetValidator<T>(Expression<Func<T>> propertyExpression, IValidator validator)
        {
            var name = this.GetPropertyNameFromExpression(propertyExpression);
            _validators[name] = validator;
        }

        /// <summary>
        /// Checks every registered property, even after a failure, so Errors reflects all of them.
        /// isNeedCheck is passed straight to each validator.
        /// </summary>
        protected bool Validate(bool isNeedCheck = true)
        {
            foreach (var validator in _validators)
            {
                ValidateProperty(validator.Key, validator.Value, isNeedCheck);
            }
            return IsValid;
        }

        /// <summary>
        /// The name must match a runtime property of this type. Otherwise GetRuntimeProperty
        /// returns null and the value read throws. A null or empty message counts as valid and
        /// removes any earlier error.
        /// </summary>
        private bool ValidateProperty(string propertyName, IValidator validator, bool isNeedCheck = true)
        {
            var value = GetType().GetRuntimeProperty(propertyName).GetValue(this);
            var errorMessage = validator.Validate(value, isNeedCheck);
            var isValid = string.IsNullOrEmpty(errorMessage);
            if (isValid)
            {
                Errors.Remove(propertyName);
            }
            else
            {
                Errors[propertyName] = errorMessage;
            }
            RaisePropertyChanged(() => IsValid);
            return isValid;
        }

        /// <summary>
        /// A property with no registered validator is reported valid, and Errors is left unchanged.
        /// </summary>
        protected bool ValidateProperty(string propertyName)
        {
            if (!_validators.TryGetValue(propertyName, out var validator))
            {
                return true;
            }
            else
            {
                return ValidateProperty(propertyName, validator);
            }
        }

        protected bool ValidateProperty<T>(Expression<Func<T>> propertyExpression)
        {
            var name = this.GetPropertyNameFromExpression(propertyExpression);
            return ValidateProperty(name);
        }
    }
}
