using Fensanix.Foundation;

//    Bundles all common functionality that is needed by a Gui (winform or Ole supplied Gui) interface for SBO
