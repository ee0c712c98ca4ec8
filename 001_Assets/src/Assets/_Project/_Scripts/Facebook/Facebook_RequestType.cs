// Facebook request kinds, sent to the server as an int ("requestType") and stored in Facebook_Request.myType.
// 1 is a heart present (FacebookOrganizer prioritises it); the invite kind never reaches the request list.
public enum Facebook_RequestType
{
	FBRQT_SEND = 0,
	FBRQT_ACCEPT = 1,
	FACEBOOK_REQUEST_INVITE = 2
}
