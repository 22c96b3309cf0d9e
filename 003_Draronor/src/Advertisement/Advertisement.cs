namespace Advertisement
{
}
