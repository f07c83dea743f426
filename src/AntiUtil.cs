using System;
using System.Globalization;
using System.Text.RegularExpressions;

/// <summary>
/// Real-name helpers of the anti-addiction system: Chinese names, resident ID numbers, ages.
/// </summary>
public static class AntiUtil
{
	/// <summary>
	/// Weights of the first 17 digits of an 18-digit ID number (GB 11643); the weighted sum mod 11
	/// picks the check character from CheckCodes.
	/// </summary>
	static readonly int[] Weights = { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2 };
	const string CheckCodes = "10X98765432";
	/// <summary>
	/// The two-digit province codes that start a valid ID number.
	/// </summary>
	const string ProvinceCodes = "11,12,13,14,15,21,22,23,31,32,33,34,35,36,37,41,42,43,44,45,46,50,51,52,53,54,61,62,63,64,65,71,81,82,91";

	/// <summary>
	/// Two or more Chinese characters; minority names may join parts with a middle dot, e.g. "买买提·艾力".
	/// </summary>
	public static bool IsChineseName(string name)
	{
		if (string.IsNullOrEmpty(name) || name.Length < 2)
		{
			return false;
		}
		return Regex.IsMatch(name, "^[\u4e00-\u9fa5]+([·•][\u4e00-\u9fa5]+)*$");
	}

	/// <summary>
	/// An 18-digit number (the last may be X) with a valid province, birth date and check character,
	/// or a legacy 15-digit number with a valid province and birth date.
	/// </summary>
	public static bool CheckIDCard(string id)
	{
		if (string.IsNullOrEmpty(id) || (id.Length != 18 && id.Length != 15))
		{
			return false;
		}
		for (int i = 0; i < id.Length; i++)
		{
			bool lastX = i == 17 && (id[i] == 'X' || id[i] == 'x');
			if (!lastX && (id[i] < '0' || id[i] > '9'))
			{
				return false;
			}
		}
		if (Array.IndexOf(ProvinceCodes.Split(','), id.Substring(0, 2)) < 0)
		{
			return false;
		}
		DateTime birthday;
		if (!TryGetBirthday(id, out birthday) || birthday > DateTime.Now || birthday.Year < 1900)
		{
			return false;
		}
		if (id.Length == 15)
		{
			return true;
		}
		int sum = 0;
		for (int i = 0; i < 17; i++)
		{
			sum += (id[i] - '0') * Weights[i];
		}
		return char.ToUpperInvariant(id[17]) == CheckCodes[sum % 11];
	}

	/// <summary>
	/// The birth date in the ID number as "yyyy-MM-dd" (15-digit numbers are of the 1900s); "" when the
	/// number holds no valid date.
	/// </summary>
	public static string GetBrithdayFromIdCard(string id)
	{
		DateTime birthday;
		return TryGetBirthday(id, out birthday) ? birthday.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : "";
	}

	/// <summary>
	/// True once the person has turned age (on the birthday itself too).
	/// </summary>
	public static bool IsBeyondAge(DateTime birthday, int age)
	{
		return GetAge(birthday) >= age;
	}

	/// <summary>
	/// Age in whole years today.
	/// </summary>
	public static int GetAge(DateTime birthday)
	{
		DateTime today = DateTime.Now.Date;
		int age = today.Year - birthday.Year;
		if (today < birthday.Date.AddYears(age))
		{
			age--;
		}
		return age;
	}

	/// <summary>
	/// Minutes as hours for display: 90 gives "1.5", 180 gives "3".
	/// </summary>
	public static string MinutesToHour(int minutes)
	{
		return (minutes / 60f).ToString("0.##", CultureInfo.InvariantCulture);
	}

	static bool TryGetBirthday(string id, out DateTime birthday)
	{
		birthday = DateTime.MinValue;
		if (id == null)
		{
			return false;
		}
		string date;
		if (id.Length == 18)
		{
			date = id.Substring(6, 8);
		}
		else if (id.Length == 15)
		{
			date = "19" + id.Substring(6, 6);
		}
		else
		{
			return false;
		}
		return DateTime.TryParseExact(date, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out birthday);
	}
}
