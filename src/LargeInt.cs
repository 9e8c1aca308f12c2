/*
 * Holds a signed integer of any size as base-1000 digits, one per unit (ones, thousands,
 * millions...), with unit letters from " KMBT" for short display. The digit for each unit from
 * minUnit to maxUnit sits in values at index unit - minUnit, and any unit outside that range reads
 * as 0. Constructors and arithmetic operators end in Relocation, which carries digits above 999
 * upward and trims zero units at both ends, so minUnit and maxUnit mark the lowest and highest
 * nonzero digits. Comparison and display rely on that trimmed form.
 */
using UnityEngine;
using System.Collections.Generic;

public class LargeInt {
	/// <summary>
	/// Lowest stored unit; it can go negative inside float multiplication until Relocation drops
	/// those units.
	/// </summary>
	public int minUnit;
	public int maxUnit;
	/// <summary>
	/// 1 or -1; Relocation forces 1 for zero.
	/// </summary>
	public int sign;
	public List<uint> values;

	private static readonly string unit_str = " KMBT";

	private const int default_multiply = 1000;
	private const string STR_FORMAT = "{0}{1:F3} {2}";

	public LargeInt() : this(0, 0) {
	}

	public LargeInt(int value) : this(value, 0) {
	}

	public LargeInt(int value, int unit) {
		AsignValue(value, unit);
	}

	public LargeInt(string numString) {
		// A null or empty string gives zero.
		if (numString == null || numString.Length == 0) {
			AsignValue(0, 0);
		} else {
			AsignValue(numString);
		}
	}

	public LargeInt(LargeInt largeInt) {
		minUnit = largeInt.minUnit;
		maxUnit = largeInt.maxUnit;
		sign = largeInt.sign;
		values = new List<uint>();
		foreach (var v in largeInt.values) {
			values.Add(v);
		}

		// Normalizes the copy even when the source was not.
		Relocation();
	}

	private void AsignValue(string numString) {
		// Only a leading '-' is read as a sign and removed before parsing.
		sign = (numString[0] == '-') ? -1 : 1;
		minUnit = 0;
		values = new List<uint>();

		if (sign == -1) {
			numString = numString.Substring(1, numString.Length - 1);
		}

		// One slot per three-character chunk, e.g. 7 characters need 3.
		string[] parsedString = new string[(numString.Length / 3)+1];
		int lastCharIndex = numString.Length - 1;
		int parseCnt = 0;

		// Cuts the digits into chunks of three from the right, so "1234567" yields 567, 234, 1 in
		// values, lowest unit first. A chunk that fails to parse is logged and left out.
		for (int i = lastCharIndex; i >= 0; i -= 3) {
			int startIndex = Mathf.Clamp(i - 2, 0, lastCharIndex);
			int parseLength = i - startIndex + 1;
			parsedString[parseCnt] = numString.Substring(startIndex, parseLength);
			uint num;
			if (uint.TryParse(parsedString[parseCnt], out num)) {
				values.Add(num);
			}
			else {
				Debug.LogError(string.Format("{0} is Not Integer", numString));
			}

			parseCnt++;
		}

		maxUnit = values.Count - 1;
		Relocation();
	}

	private void AsignValue(int value, int unit) {
		minUnit = unit;
		maxUnit = minUnit;
		values = new List<uint>();

		if (value < 0) {
			sign = -1;
			value *= -1;
		} else {
			sign = 1;
		}

		// Splits the int into base-1000 digits from the given unit upward; e.g. 1234567 gives 567
		// and 234 inside the loop and the leftover 1 after it.
		uint divideNum = (uint)value / default_multiply;
		uint remainNum = (uint)value % default_multiply;

		// 최소 단위인 1의 자리 계산
		int currentUnit = unit;
		do {
			SetData(remainNum, currentUnit++);
			remainNum = divideNum % default_multiply;
			divideNum = divideNum / default_multiply;
		} while (divideNum > 0);

		if (remainNum > 0) {
			SetData(remainNum, currentUnit);
		}

		Relocation();
	}

	private void SetData(uint value, int unit) {
		int valueIndex = GetValueIndex(unit);
		// Pads with zeros until the list reaches the requested unit and raises maxUnit to match,
		// which lets Relocation push carries past the old top digit.
		while (values.Count <= valueIndex) {
			values.Add(0);
		}

		values[valueIndex] = value;
		int valueUnit = valueIndex + minUnit;
		if (maxUnit < valueUnit) {
			maxUnit = valueUnit;
		}
	}

	private int GetValueIndex(int unit) {
		return unit - minUnit;
	}

	public static string GetUnitString(int unit) {
		// Units past T wrap into a prefix: unit 7 gives sub 1 and char 'M', returned as "KM"; unit
		// 0 gives the blank first character.
		int sub = unit / unit_str.Length;
		unit %= unit_str.Length;
		char unitChar = GetUnitChar(unit);

		if (sub == 0)
			return unitChar.ToString();

		return GetUnitString(sub) + unitChar.ToString();
	}

	private static char GetUnitChar(int unit) {
		return unit_str[unit];
	}

	// For Unity Object Compenet / Unity : ==, != operator override
	public override bool Equals(object obj) {
        return this == (LargeInt)obj;
	}

	public override int GetHashCode() {
		return base.GetHashCode();
	}

	public float GetRatio(LargeInt no) {
		// Reads the top two digits of both values at this value's top unit as one float and
		// divides; e.g. this 2,000,000 gives 2000 and 1,500,000 gives 1500, so the ratio is 0.75.
		// Returns -1 when this value's two digits are zero.
		float tMaxValue = GetUnitValue(maxUnit) * default_multiply + GetUnitValue(maxUnit-1);
		float nMaxValue = no.GetUnitValue(maxUnit) * default_multiply + no.GetUnitValue(maxUnit-1);

		if (tMaxValue == 0)
			return -1;

		return nMaxValue / tMaxValue;
	}

	public LargeInt Abs() {
		// A copy, so this value keeps its sign.
		LargeInt no = new LargeInt(this);
		no.sign = 1;
		return no;
	}

	// Comparison Operator

	/* ex)
	 *	999
	 *	111 222
	 *	333 444 999
	 *=>
	 *	2(maxU)
	 *	 minU(2)
	 *	    0(minU)  1
	 *	111 222 000 999
	*/

	public static implicit operator LargeInt(int value) {
		return new LargeInt(value);
	}

	public static implicit operator LargeInt(string numString) {
		return new LargeInt(numString);
	}

	public static bool operator ==(LargeInt no1, LargeInt no2) {
		// Both operands are normalized in place first, so the same value stored with untrimmed
		// units still compares equal.
		no1.Relocation();
		no2.Relocation();

		if (no1.sign == no2.sign && no1.minUnit == no2.minUnit && no1.maxUnit == no2.maxUnit) {
			for (int i = no1.minUnit; i <= no1.maxUnit; i++) {
				if (no1.GetUnitValue(i) != no2.GetUnitValue(i)) {
					return false;
				}
			}

			return true;
		}

		return false;
	}

	public static bool operator !=(LargeInt no1, LargeInt no2) {
		return !(no1 == no2);
	}

	public static bool operator <(LargeInt no1, LargeInt no2) {
		// Signs differ: the negative operand is the smaller one.
		if (no1.sign * no2.sign == -1) // FALSE if sign equal or TRUE if sign different
			return (no1.sign == -1); // = no2.sign == 1

		bool nagativeFlag = (no1.sign == -1); // if nagative then reverse flag

		// Same sign: more units means a larger magnitude, and equal unit counts are compared digit
		// by digit from the top. nagativeFlag reverses each result for negatives, and equal values
		// give false. This depends on maxUnit being the top nonzero digit.
		if (no1.maxUnit == no2.maxUnit) {
			for (int i = no1.maxUnit; i >= 0; i--) {
				uint value1 = no1.GetUnitValue(i);
				uint value2 = no2.GetUnitValue(i);

				if (value1 > value2)
					return nagativeFlag;
				if (value1 < value2)
					return !nagativeFlag;
			}

			return false;
		} else if (no1.maxUnit > no2.maxUnit) {
			return nagativeFlag;
		} else {
			return !nagativeFlag;
		}
	}

	public static bool operator >(LargeInt no1, LargeInt no2) {
		return (no2 < no1);
	}

	public static bool operator <=(LargeInt no1, LargeInt no2) {
		return (no1 == no2) || (no1 < no2);
	}

	public static bool operator >=(LargeInt no1, LargeInt no2) {
		return (no1 == no2) || (no1 > no2);
	}

	// Caculate Operator
	public static LargeInt operator +(LargeInt no1, LargeInt no2) {
		LargeInt retVal = new LargeInt();

		// same
		if (no1.sign * no2.sign == 1) {
			// Same sign: adds digit by digit from unit 0 with a carry, e.g. 999 + 1 gives digit 0
			// and carry 1, stored as 1000 and trimmed to unit 1.
			retVal.sign = no1.sign;
			retVal.minUnit = 0;
			retVal.maxUnit = (no1.maxUnit > no2.maxUnit) ? no1.maxUnit : no2.maxUnit;

			List<uint> values = new List<uint>();
			uint currentValue = 0;
			uint nextValue = 0;
			uint setValue = 0;

			for (int i = 0; i <= retVal.maxUnit; i++) {
				currentValue = no1.GetUnitValue(i) + no2.GetUnitValue(i) + nextValue;
				nextValue = currentValue / default_multiply;
				setValue = currentValue % default_multiply;

				values.Add(setValue);
			}

			if (nextValue > 0)
				values.Add(nextValue);

			retVal.values = values;
			retVal.maxUnit = values.Count - 1;

			retVal.Relocation();

			return retVal;
		} else {
			// Different signs: subtracts the smaller magnitude from the larger and takes the
			// larger one's sign; equal magnitudes give zero.
			LargeInt no1Abs = no1.Abs();
			LargeInt no2Abs = no2.Abs();

			if (no1Abs == no2Abs) {
				return new LargeInt(0);
			}

			LargeInt smallInt = no1Abs;
			LargeInt bigInt = no2Abs;
			retVal.sign = no2.sign;
			if (no1Abs > no2Abs) {
				smallInt = no2Abs;
				bigInt = no1Abs;
				retVal.sign = no1.sign;
			}

			List<long> tempValues = new List<long>();

			// Pads below bigInt.minUnit so that index i in tempValues is unit i.
			for (int i = 0; i < bigInt.minUnit; i++) {
				tempValues.Add(0);
			}

			foreach (uint v in bigInt.values) {
				tempValues.Add(v);
			}

			for (int i = 0; i <= smallInt.maxUnit; i++) {
				tempValues[i] -= smallInt.GetUnitValue(i);
			}

			// calcurate remainder of 1000 value
			retVal.values.Clear();
			// Works upward, borrowing 1000 from the next unit wherever a digit went negative.
			for (int i = 0; i <= smallInt.maxUnit; i++) {
				if (tempValues[i] < 0) {
					tempValues[i + 1]--;
					tempValues[i] += default_multiply;
				}

				retVal.values.Add((uint)tempValues[i]);
			}
			for (int i = smallInt.maxUnit + 1; i <= bigInt.maxUnit; i++) {
				if (tempValues[i] < 0) {
					tempValues[i + 1]--;
					tempValues[i] += default_multiply;
				}

				retVal.values.Add((uint)tempValues[i]);
			}

			retVal.minUnit = 0;
			retVal.maxUnit = tempValues.Count - 1;
			retVal.Relocation();
		}

		return retVal;
	}

	public static LargeInt operator -(LargeInt no1, LargeInt no2) {
		// Negates a copy so no2 itself is unchanged, then reuses addition.
		LargeInt invert = new LargeInt(no2);
		invert.sign *= -1; // Minus sign to Plus sign
		return no1 + invert;
	}

	public static LargeInt operator/(LargeInt no1, float divisor) {
		// Division by a float becomes multiplication by its reciprocal.
		float reverseValue = Mathf.Pow(divisor, -1);
		return no1 * reverseValue;
	}

	public static LargeInt operator/(LargeInt no1, int divider) {
		LargeInt retVal = 0;
		LargeInt remainValue = no1.Abs();

		int signValue = 1;

		if(divider < 0) {
			divider *= -1;
			signValue = -1;
		}

		// long division, one unit of 1000 at a time from the top
		long remain = 0;
		// Long division on the absolute value from the top digit down, e.g. 1500 / 4: digit 1
		// gives quotient 0 and remainder 1, then 1000 + 500 = 1500 gives 375. The sign is applied
		// afterwards.
		for (int i = remainValue.maxUnit; i >= 0; i--) {
			remain = remain * default_multiply + remainValue.GetUnitValue(i);
			retVal = retVal * default_multiply + (int)(remain / divider);
			remain %= divider;
		}

		retVal.sign = no1.sign * signValue;
		retVal.Relocation();
		return retVal;
	}
	
	public static LargeInt operator *(LargeInt no1, int no2) {
		// Multiplies every digit by the factor's magnitude and lets Relocation carry the excess
		// upward.
		LargeInt retVal = no1.Clone();
		uint no2AbsValue = (uint)Mathf.Abs(no2);

		if (no2 < 0)
			retVal.sign *= -1;

		for (int i = retVal.minUnit; i <= retVal.maxUnit; i++) {
			retVal.values[i - retVal.minUnit] *= no2AbsValue;
		}
		retVal.Relocation();

		return retVal;
	}

	public static LargeInt operator*(LargeInt no1, LargeInt no2) {
		LargeInt retVal = 0;

		// Schoolbook multiplication: for each digit of no2, a copy of no1 is shifted up by that
		// digit's unit (minUnit and maxUnit raised by i, i.e. times 1000^i), scaled by the digit
		// and summed. The sign is set afterwards, since the partial sums carry no1's sign.
		for (int i = no2.minUnit; i <= no2.maxUnit; i++) {
			int index = i - no2.minUnit;
			LargeInt temp = no1.Clone();
			temp.minUnit += i;
			temp.maxUnit += i;
			retVal += temp * (int)no2.values[index];
		}

		retVal.sign = no1.sign * no2.sign;
		retVal.Relocation();
		return retVal;
	}

	public static LargeInt operator*(LargeInt no1, float no2) {
        LargeInt retVal = no1.Clone();

		// The fraction is applied as an integer factor of fraction times 1,000,000 followed by a
		// two-unit shift down, and Relocation drops the units below 0. E.g. 5000 × 0.5: 5000 ×
		// 500000 = 2,500,000,000, shifted down to 2500, plus 5000 × 0 gives 2500.
		int integerPart = (int)no2;
		float comma = no2 - integerPart;

		retVal = retVal * Mathf.FloorToInt(comma * default_multiply * default_multiply);
		retVal.minUnit -= 2;
		retVal.maxUnit -= 2;
		retVal.Relocation();

		return retVal + (no1 * integerPart);
	}

	// 예비 리로케이션
	private void Relocation() { // 0에서부터 재시작 하며 maxUnit 까지 검사한 유닛이 모두 0, minUnit부터 검사한 첫 유닛 쓰여진 길이
		// Walks units 0 to maxUnit, keeps each digit modulo 1000 and adds the excess to the next
		// unit through SetData, which can raise maxUnit and so extend the loop. Zero units below
		// the first nonzero digit are skipped and those above the last are cut by GetRange; units
		// below 0 are never read, and an all-zero value becomes a single 0 digit with sign 1.
		int minDataUnit = -1;
		int maxDataUnit = -1;
		List<uint> tempUnitValues = new List<uint>();

		for (int i = 0; i <= maxUnit; i++) {
			uint readValue = GetUnitValue(i);
			if (minDataUnit == -1 && readValue == 0) {
				continue;
			}

			if (minDataUnit == -1 && readValue > 0) {
				minDataUnit = i;
			}

			if (maxDataUnit < i && readValue > 0) {
				maxDataUnit = i;
			}

			tempUnitValues.Add(readValue % default_multiply);

			uint over1000 = readValue / default_multiply; 
			if (over1000 > 0) {
				SetData(GetUnitValue(i+1) + over1000, i+1);
			}
		}

		if (minDataUnit == -1 && maxDataUnit == -1) {
			// all value is 0
			minUnit = 0;
			maxUnit = 0;
			sign = 1;
			values = new List<uint>(new uint[] { 0 });
		} else {
			minUnit = minDataUnit;
			maxUnit = maxDataUnit;
			values = tempUnitValues.GetRange(0, maxUnit - minUnit + 1);
		}
	}

	private uint GetUnitValue(int unit) {
		if (unit < minUnit || unit > maxUnit)
			return 0;

		return values[GetValueIndex(unit)];
	}

	/// <summary>
	/// Deep copy through the copy constructor, which builds a new digit list.
	/// </summary>
	public LargeInt Clone() {
		return new LargeInt(this);
	}

	public string ToString(string sparater) {
		// The top digit is printed unpadded and every lower unit down to 0 as three digits, e.g.
		// 1,002,003 with "," gives "1,002,003".
		string[] valueStrs = new string[maxUnit + 1];

		int index = 0;
		valueStrs[index++] = GetUnitValue(maxUnit).ToString();
		for (; index <= maxUnit; index++) {
			valueStrs[index] = GetUnitValue(maxUnit - index).ToString("000");
		}

		return GetSignString() + string.Join(sparater, valueStrs);
	}

	public override string ToString() {
		return ToString(string.Empty);
	}

	public string ToNumberString() {
		return ToString(",");
	}

	private string GetSignString() {
		return (sign == 1) ? string.Empty : "-";
	}

	public string ToSympleString() {
		// Shows the top digit, a dot with three digits of the next unit, and the unit letter, e.g.
		// 1,234,567 gives "1.234 M"; values below 1000 show no fraction.
		if (maxUnit == 0) {
			return string.Format("{0}{1} {2}", GetSignString(), values[0], GetUnitString(maxUnit));
		}

		return string.Format("{0}{1}.{3:000} {2}", GetSignString(), values[values.Count - 1], GetUnitString(maxUnit), GetUnitValue(maxUnit - 1));
	}

	public float GetSympleNumber(int unit) {
		// E.g. 1,234,567 at unit 2 gives 1.234.
		return GetUnitValue(unit) + (float)GetUnitValue(unit - 1) / default_multiply;
	}

	public int ToInt() {
		int sum = 0;

		// Sums each digit times 1000^unit, starting from 1000^minUnit.
		uint multiplierValue = (uint)Mathf.FloorToInt(Mathf.Pow(default_multiply, minUnit));

		for (int i = minUnit; i <= maxUnit; ++i) {
			sum += (int)(GetUnitValue(i) * multiplierValue);
			multiplierValue *= default_multiply;
		}
		sum *= sign;

		return sum;
	}

	public long ToLong() {
		long sum = 0;

		ulong multiplierValue = (ulong)System.Math.Pow(default_multiply, minUnit);

		for (int i = minUnit; i <= maxUnit; ++i) {
			sum += (long)(GetUnitValue(i) * multiplierValue);
			multiplierValue *= default_multiply;
		}
		sum *= sign;

		return sum;
	}
}
