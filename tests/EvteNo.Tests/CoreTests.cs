/*
 * Exercises the core services directly against the API server that TestApp starts, with no pages
 * involved. The tests cover sign-in and the current centre it picks, a refused password, filtering
 * of visits, the expired-session path, the XML form of the saved filter and the conversion to
 * Spain time. Each test gets the clean store that TestApp's constructor sets up, and the tests
 * never run in parallel, so the static Settings and AppMessenger state can't leak between tests
 * that run at once.
 */
using EvteNo.Core.DataServices;
using EvteNo.Core.Helpers;
using EvteNo.Core.Models.Visits;
using EvteNo.Core.Services.Base;

namespace EvteNo.Tests;

public class CoreTests : TestApp
{
	/// <summary>
	/// xUnit builds a new instance for each test, so each test starts with its own service over a
	/// store that has just been cleared.
	/// </summary>
	readonly AuthenticationService _auth = new(new RequestProvider());

	/// <summary>
	/// Each read builds a new VisitsService, but all of them share _auth and therefore the same
	/// session.
	/// </summary>
	VisitsService Visits => new(new RequestProvider(), _auth);

	[Fact]
	public async Task SignInStoresTheSessionAndMakesTheFirstCentreCurrent()
	{
		await _auth.LoginAsync("ana", "ana123");

		Assert.True(_auth.IsAuthenticated);
		// The server returns the user's centres in the order of its data, so this also checks that
		// the service keeps that order.
		Assert.Equal(new[] { "C1", "C2", "C3" }, _auth.GetCenters().Select(c => c.Id));
		// With no stored choice, the first centre's portal, centre and agenda become current.
		Assert.Equal(("P1", "C1", "A1"), (_auth.GetCurrentPortal(), _auth.GetCurrentCenter(), _auth.GetCurrentAgenda()));
	}

	[Fact]
	public async Task SignInKeepsAStoredCentreOfTheUserAndReplacesOneThatIsNot()
	{
		_auth.SetCurrentPortal("P2");
		_auth.SetCurrentCenter("C3");
		await _auth.LoginAsync("ana", "ana123");
		Assert.Equal("C3", _auth.GetCurrentCenter());

		// For luis a stored P1/C1 is not one of his centres, so sign-in replaces it, here with
		// P2/C3/A3.
		_auth.SetCurrentPortal("P1");
		_auth.SetCurrentCenter("C1");
		await _auth.LoginAsync("luis", "luis123");
		Assert.Equal(("P2", "C3", "A3"), (_auth.GetCurrentPortal(), _auth.GetCurrentCenter(), _auth.GetCurrentAgenda()));
	}

	[Fact]
	public async Task AWrongPasswordIsRefusedWithTheServersMessageAndNoLogout()
	{
		var logouts = 0;
		Action<string> onLogout = _ => logouts++;
		AppMessenger.Logout += onLogout;
		try
		{
			// The server answers a bad password with a 401 and a message, the same status as an
			// expired session, so this checks that sign-in reports the message without publishing
			// Logout.
			var error = await Assert.ThrowsAsync<ServiceAppException>(() => _auth.LoginAsync("ana", "wrong"));

			Assert.Equal("Usuario o contraseña incorrectos.", error.Message);
			Assert.False(_auth.IsAuthenticated);
			Assert.Equal(0, logouts);
		}
		finally
		{
			// Logout is a static event, so a handler left attached would count events raised in
			// later tests.
			AppMessenger.Logout -= onLogout;
		}
	}

	[Fact]
	public async Task VisitsAreFilteredByCentreAgendaAndRange()
	{
		await _auth.LoginAsync("ana", "ana123");
		var today = DateTime.UtcNow.Date;

		var visits = await Visits.GetVisits(new VisitFilter
		{
			IdPortal = "P1", IdCenter = "C2", IdAgenda = "A2",
			StartTime = today.AddDays(-2), EndTime = today.AddDays(4)
		});

		// V10 starts at 16:30 on day 4, after the end of the range.
		Assert.Equal(new[] { "V08", "V09" }, visits.Select(v => v.Id));
		// The same centre with another agenda gives nothing, because the server requires portal,
		// centre and agenda to match together.
		Assert.Empty(await Visits.GetVisits(new VisitFilter
		{
			IdPortal = "P1", IdCenter = "C2", IdAgenda = "A1",
			StartTime = today.AddDays(-2), EndTime = today.AddDays(4)
		}));
	}

	[Fact]
	public async Task NoFilterMeansTheCurrentCentreFromNowToTheDefaultMonths()
	{
		await _auth.LoginAsync("ana", "ana123");

		var visits = await Visits.GetVisits(null);

		// Past visits (V01, V02), one 45 days ahead (V07) and other centres' are left out.
		Assert.Equal(new[] { "V03", "V04", "V05", "V06" }, visits.Select(v => v.Id));
		// The server builds times from a UTC date, and the service is expected to keep Kind Utc,
		// so later conversion to Spain time treats them as UTC.
		Assert.All(visits, v => Assert.Equal(DateTimeKind.Utc, v.StartTime.Value.Kind));
	}

	[Fact]
	public async Task AnExpiredTokenPublishesLogoutAndThrows()
	{
		string message = null;
		Action<string> onLogout = m => message = m;
		AppMessenger.Logout += onLogout;
		try
		{
			// The server never issued this token, so it answers 401 "La sesión ha caducado.",
			// which this time must reach Logout subscribers.
			Settings.AccessToken = "expired";

			await Assert.ThrowsAsync<ServiceAppException>(() => Visits.GetVisits(null));
			Assert.Equal("La sesión ha caducado.", message);
		}
		finally
		{
			AppMessenger.Logout -= onLogout;
		}
	}

	[Fact]
	public void TheSavedFilterRoundTripsAndUnreadableXmlGivesNull()
	{
		// These dates have Kind Unspecified; DateTime equality compares only ticks, so a change of
		// Kind in the round trip would not fail the test.
		var filter = new VisitFilter
		{
			IdPortal = "P1", IdCenter = "C2", IdAgenda = "A2",
			StartTime = new DateTime(2026, 12, 1, 8, 30, 0), EndTime = new DateTime(2027, 1, 1, 23, 59, 59)
		};

		var copy = XmlSerializationHelper.LoadFromXml<VisitFilter>(XmlSerializationHelper.GetXml(filter, null));

		Assert.Equal((filter.IdPortal, filter.IdCenter, filter.IdAgenda, filter.StartTime, filter.EndTime),
			(copy.IdPortal, copy.IdCenter, copy.IdAgenda, copy.StartTime, copy.EndTime));
		// Truncated XML must give null rather than throw.
		Assert.Null(XmlSerializationHelper.LoadFromXml<VisitFilter>("<VisitFilter><StartTime>mañana"));
	}

	[Fact]
	public void ALateUtcTimeFallsOnTheNextDayInSpain()
	{
		// An Unspecified time counts as UTC: in July Spain is UTC+2, so 23:30 on 1 July becomes
		// 01:30 on 2 July.
		Assert.Equal(new DateTime(2026, 7, 2, 1, 30, 0), new DateTime(2026, 7, 1, 23, 30, 0).ToSpainTimeZone(true));
		// In December Spain is UTC+1, so 23:30 UTC becomes 00:30 on the next day.
		Assert.Equal(new DateTime(2026, 12, 2, 0, 30, 0), new DateTime(2026, 12, 1, 23, 30, 0, DateTimeKind.Utc).ToSpainTimeZone(true));
		Assert.Equal("Centro Norte", "CENTRO NORTE".ToProper());
	}
}
