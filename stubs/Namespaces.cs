// The messaging kit (com.ootii.Messages) and the plug-in framework (P31.Framework) that four panels
// import and use nothing from: declared empty. See README.md.
namespace com.ootii.Messages { }

namespace P31.Framework { }
