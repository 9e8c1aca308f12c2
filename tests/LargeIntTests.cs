using Xunit;

public class LargeIntTests
{
	[Theory]
	[InlineData("1500", "2700", "4200", "-1200", "4050000")]
	[InlineData("999999", "1", "1000000", "999998", "999999")]
	[InlineData("123456789012", "987654321", "124444443333", "122469134691", "121932631124487120852")]
	[InlineData("-500", "200", "-300", "-700", "-100000")]
	public void Arithmetic(string a, string b, string sum, string difference, string product)
	{
		LargeInt x = a, y = b;

		Assert.Equal(sum, (x + y).ToString());
		Assert.Equal(difference, (x - y).ToString());
		Assert.Equal(product, (x * y).ToString());
	}

	[Theory]
	[InlineData("1234", 3, "3702", "411", 2.5f, "3085")]
	[InlineData("999999", 1000, "999999000", "999", 1.25f, "1249998")]
	[InlineData("-1500", 3, "-4500", "-500", 2.5f, "-3750")]
	[InlineData("1000000000", 7, "7000000000", "142857142", 0.5f, "500000000")]
	public void ScalarArithmetic(string value, int n, string times, string divided, float f, string timesFloat)
	{
		LargeInt x = value;

		Assert.Equal(times, (x * n).ToString());
		Assert.Equal(divided, (x / n).ToString());
		Assert.Equal(timesFloat, (x * f).ToString());
	}

	[Theory]
	[InlineData("200", "2200", -1)]
	[InlineData("2200", "200", 1)]
	[InlineData("1000", "1000", 0)]
	[InlineData("-5", "3", -1)]
	[InlineData("-2000", "-1000", -1)]
	public void Comparison(string a, string b, int order)
	{
		LargeInt x = a, y = b;

		Assert.Equal(order == 0, x == y);
		Assert.Equal(order != 0, x != y);
		Assert.Equal(order < 0, x < y);
		Assert.Equal(order > 0, x > y);
		Assert.Equal(order <= 0, x <= y);
		Assert.Equal(order >= 0, x >= y);
	}

	[Theory]
	[InlineData("999", "999  ", "999")]
	[InlineData("1500", "1.500 K", "1,500")]
	[InlineData("-1500", "-1.500 K", "-1,500")]
	[InlineData("2345678", "2.345 M", "2,345,678")]
	public void Formatting(string value, string symple, string number)
	{
		LargeInt x = value;

		Assert.Equal(symple, x.ToSympleString());
		Assert.Equal(number, x.ToNumberString());
	}
}
