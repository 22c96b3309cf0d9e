/*
 * FenleRex imports this namespace but uses nothing from it; declaring it lets that using compile.
 */
namespace Advertisement
{
}
