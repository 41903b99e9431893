// Stand-in for the Android in-app billing plug-in: plain, it answers unpaid, and nothing here marks an
// item bought. Dialogs are printed.
using System;

public static class GPaymnetManagerExample
{
    public static bool isInited;

    public static void init()
    {
        isInited = true;
    }
}

public class AndroidInAppPurchaseManager
{
    public static readonly AndroidInAppPurchaseManager instance = new AndroidInAppPurchaseManager();

    public void purchase(string sku)
    {
        Console.WriteLine("Billing: purchase of " + sku + " not paid");
    }
}

public static class AndroidMessage
{
    public static void Create(string title, string message)
    {
        Console.WriteLine("Dialog: " + title + ": " + message);
    }
}
