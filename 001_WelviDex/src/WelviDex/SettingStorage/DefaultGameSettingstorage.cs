/*
 * Provides a storage with no backing data. Every typed get and set returns a NotOkay result
 * carrying a NotSupportedException with the same message, and Save and Load both raise OnFailure
 * and return a rejected promise. Only Initialize succeeds. Callers that check IResult.Success,
 * such as the volume lookup in SetGameSettingsDefaults, fall back to their own values, and
 * SettingsExist still reports true from the base class.
 */
using System;
using WelviDex.Promises;
using WelviDex.Results;

namespace WelviDex.SettingStorage
{
    public class DefaultGameSettingStorage : BaseGameSettingStorage
    {
        private const string ERROR_MESSAGE = "No configured settingstorage.";

        /// <summary>
        /// OnFailure is raised before the rejected promise is returned, so event subscribers learn
        /// of the failure even if nobody observes the promise. This exception has no message,
        /// unlike the ones in the results below.
        /// </summary>
        public override IPromise Save()
        {
            var exception = new NotSupportedException();
            RaiseOnFailure(new FailureEventArgs(exception));
            return Promise.Rejected(exception);
        }

        public override IPromise Load()
        {
            var exception = new NotSupportedException();
            RaiseOnFailure(new FailureEventArgs(exception));
            return Promise.Rejected(exception);
        }

        /// <summary>
        /// Resolves immediately without setting Initialized, which therefore stays false.
        /// </summary>
        public override IPromise Initialize()
        {
            return Promise.Resolved();
        }

        /// <summary>
        /// Both overload sets, enum and string, fail the same way and never look at their
        /// arguments.
        /// </summary>
        public override IResult<bool> GetSettingAsBool(GameSettingSection section, GameSettingKey key)
        {
            return Result<bool>.NotOkay(new NotSupportedException(ERROR_MESSAGE));
        }

        public override IResult<int> GetSettingAsInt(GameSettingSection section, GameSettingKey key)
        {
            return Result<int>.NotOkay(new NotSupportedException(ERROR_MESSAGE));
        }

        public override IResult<float> GetSettingAsFloat(GameSettingSection section, GameSettingKey key)
        {
            return Result<float>.NotOkay(new NotSupportedException(ERROR_MESSAGE));
        }

        public override IResult<string> GetSettingAsString(GameSettingSection section, GameSettingKey key)
        {
            return Result<string>.NotOkay(new NotSupportedException(ERROR_MESSAGE));
        }

        public override IResult<bool> GetSettingAsBool(string section, string key)
        {
            return Result<bool>.NotOkay(new NotSupportedException(ERROR_MESSAGE));
        }

        public override IResult<int> GetSettingAsInt(string section, string key)
        {
            return Result<int>.NotOkay(new NotSupportedException(ERROR_MESSAGE));
        }

        public override IResult<float> GetSettingAsFloat(string section, string key)
        {
            return Result<float>.NotOkay(new NotSupportedException(ERROR_MESSAGE));
        }

        public override IResult<string> GetSettingAsString(string section, string key)
        {
            return Result<string>.NotOkay(new NotSupportedException(ERROR_MESSAGE));
        }

        /// <summary>
        /// Nothing is stored: the value passed in is dropped and the result is NotOkay.
        /// </summary>
        public override IResult<float> SetSetting(float setting, string section, string key)
        {
            return Result<float>.NotOkay(new NotSupportedException(ERROR_MESSAGE));
        }

        public override IResult<int> SetSetting(int setting, string section, string key)
        {
            return Result<int>.NotOkay(new NotSupportedException(ERROR_MESSAGE));
        }

        public override IResult<bool> SetSetting(bool setting, string section, string key)
        {
            return Result<bool>.NotOkay(new NotSupportedException(ERROR_MESSAGE));
        }

        public override IResult<string> SetSetting(string setting, string section, string key)
        {
            return Result<string>.NotOkay(new NotSupportedException(ERROR_MESSAGE));
        }
    }
}
