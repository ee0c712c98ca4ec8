/* Stand-in for the native Valdedor SDK (libvaldedor_sdk_4_game) that Valdedor4GameBasic.cs and
   Valdedor4GameCommunity.cs call through DllImport: each function logs what was asked and returns a plain value. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static void logLine(const char *aText)
{
	printf("valdedor_sdk_4_game: %s\n", aText);
	fflush(stdout);
}

/* The .NET marshaller frees a returned string with free(), so it gets its own malloc'd copy. */
char *Valdedor4GameBasic_GetChannelName(void)
{
	const char *channel = "valdedor";
	char *copy = malloc(strlen(channel) + 1);
	if (copy != NULL) strcpy(copy, channel);
	logLine("GetChannelName -> valdedor");
	return copy;
}

void Valdedor4GameBasic_ExitGame(void)
{
	logLine("ExitGame");
}

void Valdedor4GameBasic_SetExitGameCallback(const char *objName, const char *methodName)
{
	printf("valdedor_sdk_4_game: SetExitGameCallback %s.%s\n", objName ? objName : "(null)", methodName ? methodName : "(null)");
	fflush(stdout);
}

/* bool is marshalled as a 4-byte int. */
int Valdedor4GameBasic_IsMusicAvailable(void)
{
	logLine("IsMusicAvailable -> true");
	return 1;
}

void Valdedor4GameBasic_Destroy(void)
{
	logLine("Destroy");
}

void Valdedor4GameCommunity_ShowCommunity(void)
{
	logLine("ShowCommunity");
}

void Valdedor4GameCommunity_ShowRankPage(const char *rankId)
{
	printf("valdedor_sdk_4_game: ShowRankPage %s\n", rankId ? rankId : "(null)");
	fflush(stdout);
}

void Valdedor4GameCommunity_ShowMoreGamesPage(void)
{
	logLine("ShowMoreGamesPage");
}

void Valdedor4GameCommunity_SubmitScore(const char *rankId, int score)
{
	printf("valdedor_sdk_4_game: SubmitScore %s %d\n", rankId ? rankId : "(null)", score);
	fflush(stdout);
}

void Valdedor4GameCommunity_SubmitAchievement(const char *achievement)
{
	printf("valdedor_sdk_4_game: SubmitAchievement %s\n", achievement ? achievement : "(null)");
	fflush(stdout);
}

void Valdedor4GameCommunity_ShowAchievementPage(void)
{
	logLine("ShowAchievementPage");
}

void Valdedor4GameCommunity_ShowRecommendGamePage(void)
{
	logLine("ShowRecommendGamePage");
}
