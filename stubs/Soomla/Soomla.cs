// Stand-in for the Soomla store plug-in: the game imports these namespaces and calls nothing in them.
namespace Soomla { }
namespace Soomla.Store { }
namespace Soomla.Highway { }
