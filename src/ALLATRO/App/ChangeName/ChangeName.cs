// RequestServer imports this namespace (using ALLATRO.App.ChangeName;) but uses none of its types.
namespace ALLATRO.App.ChangeName
{
}
