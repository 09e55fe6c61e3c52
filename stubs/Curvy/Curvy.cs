// Stand-in for the Curvy spline package: the types its enum and interface declarations in src name, empty.
namespace FluffyUnderware.Curvy
{
    public interface ICurvyMetadata { }
}

namespace FluffyUnderware.Curvy.Generator
{
    public class CGModule { }
    public class CGData { }
    public class CGModuleInputSlot { }
    public class CGModuleOutputSlot { }
    public class CGDataRequestParameter { }
}
