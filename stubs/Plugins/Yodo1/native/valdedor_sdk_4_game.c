/* Stand-in for the native Valdedor SDK (libvaldedor_sdk_4_game) that Valdedor4GameCommunity.cs calls through DllImport:
   only the function the game calls (the More games button's ShowMoreGamesPage), which logs what was asked. */
#include <stdio.h>

void Valdedor4GameCommunity_ShowMoreGamesPage(void)
{
	printf("valdedor_sdk_4_game: ShowMoreGamesPage\n");
	fflush(stdout);
}
