/*
 * A price: the currency in Types and the amount in Value.
 */
namespace WelroTro.Data.Shop
{
	public class SpendData
	{
		public SpendType Types;
		public int Value;
	}
}
