// Namespace importati dai file di questa parte, da cui non viene usato nulla.
namespace DRAROTEC.Cryptography { }
namespace DRAROTEC.Common.IO { }
namespace DRAROTEC.Common.Text { }
namespace DRAROTEC.Common.Logging { }
namespace DRAROTEC.Common.Exceptions { }
