// Stand-in for the Google Play services Java types (Com.Google.Android.Gms.*) that src/Com/.../Stats.cs names and
// does not declare: the types only, for its interfaces to compile; nothing in the game calls them.
namespace Com.Google.Android.Gms.Common.Api
{
	public class Status { }
	public class GoogleApiClient { }
	public abstract class PendingResult<R> { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public class Stats_LoadPlayerStatsResultObject { }
}
