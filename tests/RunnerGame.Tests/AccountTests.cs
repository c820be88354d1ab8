/*
 * Runs the login, forgotten-password and star-upload flows against a GameServer loaded from
 * users.txt. The constructor points every WWW request at that server through WWW_REDIRECT before
 * booting a guest. Dispose clears the variable and stops the server, so each test starts with no
 * session and a running server.
 */
using System;
using System.IO;
using Xunit;

/// <summary>The menu's account jobs against the server stand-in, started here on a free port.</summary>
public class AccountTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets its own server.
	/// </summary>
	readonly GameServer server = new GameServer(Path.Combine(AppContext.BaseDirectory, "users.txt"));

	public AccountTests()
	{
		Environment.SetEnvironmentVariable("WWW_REDIRECT", server.Url);
		Play.Boot();
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("WWW_REDIRECT", null);
		server.Dispose();
	}

	[Fact]
	public void LogInChecksTheFieldsAndThePasswordThenUnlocksThePlayersCharacters()
	{
		Play.Do("on LoginPanel", "click Login.LoginWithNickname");
		Assert.Equal("Debes llenas los campos necesarios", Play.Text("LoginMessage"));
		Play.Do("type NicknameField ana", "type PassField mala", "click Login.LoginWithNickname");
		Assert.Equal("El usuario y/o contraseña es incorrecto", Play.Text("LoginMessage"));
		// A failed login leaves a guest's menu: back on Boot the login button shows and no
		// nickname does.
		Play.Do("click MenuManager.AccessScene Boot");
		Assert.True(Play.Active("ButtonLogin"));
		Assert.False(Play.Active("Nickname"));

		Play.Do("on LoginPanel", "type NicknameField ana", "type PassField secreto", "click Login.LoginWithNickname");
		Assert.Equal("Bienvenido ana", Play.Text("LoginMessage"));
		Play.Do("wait 2", "click MenuManager.AvailablePlayers");
		Assert.False(Play.Active("LoginPanel"));
		Assert.Equal("ana", Play.Text("Nickname"));
		// The user's 120 stars show padded to five digits.
		Assert.Equal("00120", Play.Text("Stars"));
		// Child 0 is the lock mark, so inactive here means Yoko is unlocked for this user, while a
		// guest sees it locked.
		Assert.False(Play.Find("Yoko").transform.GetChild(0).gameObject.activeSelf);
	}

	[Fact]
	public void ForgottenPasswordAnswersEachCaseAndClosesOnSuccess()
	{
		Play.Do("on ForgotPanel", "click Forgot.ForgotWithEmail");
		Assert.Equal("Debes llenar el campo para continuar", Play.Text("ForgotMessage"));
		Play.Do("type EmailField ana@correo", "click Forgot.ForgotWithEmail");
		Assert.Equal("Debes ingresar un correo electrónico válido", Play.Text("ForgotMessage"));
		Play.Do("type EmailField nadie@correo.example", "click Forgot.ForgotWithEmail");
		Assert.Equal("El correo que ingresaste no está registrado", Play.Text("ForgotMessage"));

		Play.Do("type EmailField ana@correo.example", "click Forgot.ForgotWithEmail");
		Assert.Equal("Revisa tu correo en unos minutos", Play.Text("ForgotMessage"));
		Play.Do("wait 2");
		Assert.False(Play.Active("ForgotPanel"));
	}

	[Fact]
	public void TheRunsStarsGoToTheServerAndBackToTheMenu()
	{
		Play.Do("on LoginPanel", "type NicknameField ana", "type PassField secreto", "click Login.LoginWithNickname", "wait 2");
		// The first AccessScene Game opens the instructions popup and the second starts the run.
		Play.Do("click MenuManager.AccessScene Game", "click MenuManager.AccessScene Game");
		// The 120 saved stars plus these 30 give the 00150 checked below.
		Constans.scoreStars.setValue(30);
		Play.Do("click UpdateScore.nameScene Boot", "click UpdateScore.SendScore");
		Assert.Equal("00150", Constans.stars);
		Assert.Equal("00150", Play.Text("Stars"));

		// With the server gone the upload fails, and the menu keeps the last 00150.
		server.Dispose();
		Play.Do("click MenuManager.AccessScene Game", "click UpdateScore.nameScene Boot", "click UpdateScore.SendScore");
		Assert.Equal("00150", Play.Text("Stars"));

		// After logging out, the menu shows a guest's 00000 stars.
		Play.Do("click MenuManager.LogOut", "click MenuManager.AccessScene Game", "click UpdateScore.nameScene Boot", "click UpdateScore.SendScore");
		Assert.Equal("00000", Play.Text("Stars"));
	}
}
