namespace Tests
{
  using System;
  using NUnit.Framework;

  /// <summary>Lets System.Web read its configuration for the requests the tests make, as it does in a hosted site.</summary>
  [SetUpFixture]
  public class AspNetSetUp
  {
    [OneTimeSetUp]
    public void HostAspNet()
    {
      AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
      AppDomain.CurrentDomain.SetData(".appVPath", "/");
    }
  }
}
