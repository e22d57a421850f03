// Stand-in for the Facebook SDK, whose namespace FBLikeBonus names and otherwise leaves unused.
namespace Facebook
{
}
