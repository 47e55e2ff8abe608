PrinoVex.Web.Stubs.CloudService.Start(args).Lifetime.ApplicationStopping.WaitHandle.WaitOne();
