// Stand-in for the Chartboost SDK's ad location (ChartboostSDK.CBLocation).
namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");

		private readonly string name;

		public CBLocation(string name) { this.name = name; }

		public override string ToString() { return name; }
	}
}
