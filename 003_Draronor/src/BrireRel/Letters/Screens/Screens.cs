namespace BrireRel.Letters.Screens
{
}
