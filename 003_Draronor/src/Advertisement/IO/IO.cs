namespace Advertisement.IO
{
}
