/*
 * Registers the DataBurst launcher with Autofac as an extension service, after the base module's
 * registrations.
 */
using Autofac;
using Melreza.WebStore.Extensions;
using Melreza.WebStore.Extensions.DataBurstServiceLauncher.Services;
using Melreza.WebStore.Registration;
using Melreza.WebStore.Runtime;

namespace Melreza.WebStore.Extensions.DataBurstServiceLauncher.Runtime
{
	public class ApplicationDependencyModule:ApplicationModuleBase
	{
		protected override void Load(ContainerBuilder builder)
		{
			base.Load(builder);
			// No lifetime is set, so Autofac's default gives a new launcher per resolve.
			builder.RegisterType<DataBurstLauncher>().As<IExtensionService>();
		}
	}
}
