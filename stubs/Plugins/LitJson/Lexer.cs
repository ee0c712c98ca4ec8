// Stand-in for LitJson (LitJson.Lexer): only the type is named (by the shipped FsmContext.cs).
namespace LitJson
{
	internal class Lexer
	{
	}
}
