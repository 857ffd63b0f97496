// Namespaces that the modules' using lines name and that hold nothing they use.
namespace ZENLEREX.Win.Model { }
namespace ZENLEREX.Win.Report { }
namespace ZENLEREX.Win.Control { }
namespace ZENLEREX.Win.InputText { }
namespace ZENLEREX.Win.UserControl.InputText { }
namespace ZENLEREX.Win.UserControl.InputBox { }
namespace ZENLEREX.Win.UserControl.Public { }
namespace ZENLEREX.Win.UserControl.CommUserControl { }
namespace ZENLEREX.Client.Gy.MultiCheck { }
namespace ZENLEREX.Client.Cg.NowQuantity { }
namespace ZENLEREX.Client.Dzbb.Formula { }
