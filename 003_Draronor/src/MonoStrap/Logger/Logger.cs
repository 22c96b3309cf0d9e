namespace MonoStrap.Logger
{
}
