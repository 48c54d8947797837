/*
 * Checks with xUnit that the resolved launcher bursts each culture and currency with every tax
 * zone and with no zone, bursts the preset configuration, and raises a FaultException naming an
 * unknown store. The tests share the static store list and burst log, so each uses a fresh store
 * id and filters or reads the latest entry.
 */
#:package xunit.v3@3.2.2
#:project src
using System.ServiceModel;
using Autofac;
using Melreza.WebStore.Data.Burst;
using Melreza.WebStore.Data.Entities;
using Melreza.WebStore.Extensions;
using Melreza.WebStore.Extensions.DataBurstServiceLauncher.Runtime;
using Melreza.WebStore.Extensions.DataBurstServiceLauncher.Services;
using Melreza.WebStore.Runtime;
using Melreza.WebStore.Runtime.WorkerComponents;
using Xunit;

public class DataBurstLauncherTests
{
	static DataBurstLauncher Launcher()
	{
		var builder = new ContainerBuilder();
		builder.RegisterModule<ApplicationDependencyModule>();
		// Assert.IsType checks the exact type and returns the cast instance.
		return Assert.IsType<DataBurstLauncher>(builder.Build().Resolve<IExtensionService>());
	}

	[Fact]
	public void BurstsEachCurrencyCultureAndTaxZone()
	{
		Guid storeId = Guid.NewGuid(), zoneId = Guid.NewGuid();
		UnitOfWorkContext.InMemory.Stores.Add(new(storeId, [new("EUR")], [new("en-US"), new("fr-FR")], new([new TaxZone(zoneId), new GeographicZone(Guid.NewGuid())])));
		Launcher().BurstAllConfigurations(storeId);
		// The plain GeographicZone is expected to be skipped, and each culture gets the tax zone
		// id and then null.
		Assert.Equal<DataBurstConfiguration>([new(storeId, "en-US", "EUR", zoneId), new(storeId, "en-US", "EUR", null), new(storeId, "fr-FR", "EUR", zoneId), new(storeId, "fr-FR", "EUR", null)], DataBurstWorkerComponentBase.BurstConfigurations.Where(c => c.StoreId == storeId));
	}

	[Fact]
	public void BurstsTheConfigured()
	{
		var storeId = Guid.NewGuid();
		UnitOfWorkContext.InMemory.Stores.Add(new(storeId, [], [], new([])));
		DataBurstWorkerComponentBase.ConfiguredConfiguration = new(storeId, "de-DE", "GBP", null);
		Launcher().BurstConfiguredConfiguration(storeId);
		Assert.Equal(DataBurstWorkerComponentBase.ConfiguredConfiguration, DataBurstWorkerComponentBase.BurstConfigurations.Last());
	}

	[Fact]
	public void UnknownStoreFaults()
	{
		var storeId = Guid.NewGuid();
		// This store id was never added, so both entry points are expected to fault.
		Assert.Contains($"{storeId}", Assert.Throws<FaultException>(() => Launcher().BurstConfiguredConfiguration(storeId)).Message);
		Assert.Contains($"{storeId}", Assert.Throws<FaultException>(() => Launcher().BurstAllConfigurations(storeId)).Message);
	}
}
