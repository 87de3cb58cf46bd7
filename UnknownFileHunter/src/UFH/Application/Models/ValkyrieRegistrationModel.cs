/*
 * Backs a registration form that accepts either a license id or a user name with password, masks
 * the typed password through PasswordBuffer, and validates through a string indexer keyed by
 * property name. Edits to LicenseId, UserName or PasswordBuffer clear ErrorMessage, and
 * ValidateModel fills it with the first failing rule.
 */
using MINEVEX.Application.Models;
using static MINEVEX.Common.CompositionHelper;

namespace UFH.Application.Models
{
  [CreationPolicy(CreationPolicy.Transient)]
  public class ValkyrieRegistrationModel : ViewModel
  {
    private string _licenseId;

    public string LicenseId
    {
      get { return _licenseId; }
      set
      {
        _licenseId = value;
        RaisePropertyChanged("LicenseId");
        ErrorMessage = null;
      }
    }

    private string _userName;

    public string UserName
    {
      get { return _userName; }
      set
      {
        _userName = value;
        RaisePropertyChanged("UserName");
        ErrorMessage = null;
      }
    }

    public string Password
    {
      get; set;
    }

    private string _passwordBuffer;

    /// <summary>
    /// The leading '*'s, up to the password's length, stand for the characters kept; the rest is
    /// new input, '*' included; then the buffer is masked again. E.g. Password "ab", buffer "**c*"
    /// gives "abc*" and "****"; buffer "**" with Password "abc" truncates it to "ab".
    /// </summary>
    public string PasswordBuffer
    {
      get { return _passwordBuffer; }
      set
      {
        _passwordBuffer = value;

        // An empty or null buffer erases the stored password.
        if (string.IsNullOrEmpty(_passwordBuffer))
          Password = null;
        else
        {

          var kept = 0;
          while (kept < _passwordBuffer.Length && kept < (Password ?? string.Empty).Length && _passwordBuffer[kept] == '*')
            kept++;
          Password = (Password ?? string.Empty).Substring(0, kept) + _passwordBuffer.Substring(kept);

          
          // The buffer is rebuilt as one '*' per password character, so the bound text never shows
          // the real characters.
          _passwordBuffer = string.Empty;

          for (int i = 0; i < Password.Length; i++)
            _passwordBuffer += "*";

        }
        RaisePropertyChanged("PasswordBuffer");
        ErrorMessage = null;
      }
    }


    private string _errorMessage;

    public string ErrorMessage
    {
      get { return _errorMessage; }
      set
      {
        _errorMessage = value;
        RaisePropertyChanged("ErrorMessage");
      }
    }

    /// <summary>
    /// Returns null for a valid field and for any column name other than the three handled.
    /// </summary>
    public string this[string columnName]
    {
      get
      {
        string result = null;
        switch (columnName)
        {
          case "UserName":
            if (!ValidateUserName())
            {
              result = "User Name is required.";
            }
            break;
          case "Password":
            if (!ValidatePassword())
            {
              result = "Password is required.";
            }
            break;
          case "LicenseId":
            if (!ValidateLicenseId())
            {
              result = "License is required or incorrect format.";
            }
            break;
        }
        return result;
      }
    }

    private bool ValidateUserName()
    {
      // User name and password become optional once any license id is entered, even one of the
      // wrong length.
      if (!string.IsNullOrEmpty(LicenseId))
        return true;
      return !string.IsNullOrEmpty(UserName);
    }

    private bool ValidatePassword()
    {
      if (!string.IsNullOrEmpty(LicenseId))
        return true;
      return !string.IsNullOrEmpty(Password);
    }

    private bool ValidateLicenseId()
    {
      // With both name and password set, the license id is not checked. Otherwise it must be
      // exactly 36 characters; for example, LicenseId "abc" with no credentials fails only here.
      if (!string.IsNullOrEmpty(UserName) && !string.IsNullOrEmpty(Password))
        return true;

      return !string.IsNullOrEmpty(LicenseId) && LicenseId.Length == 36;
    }

    public bool ValidateModel()
    {
      // Messages are tried in the order UserName, Password, LicenseId, so only the first failure
      // is shown; for example, an empty form reports the user name message.
      ErrorMessage = this["UserName"] ?? this["Password"] ?? this["LicenseId"] ;
      return ErrorMessage == null;
    }
  }
}
