// Stands in for the web store host that loads the extension.
using Melreza.WebStore.Data.Burst;
using Melreza.WebStore.Data.Entities;

namespace Melreza.WebStore.Extensions
{
	public interface IExtensionService { }
}

namespace Melreza.WebStore.Registration
{
	public abstract class ApplicationModuleBase : Autofac.Module { }
}

namespace Melreza.WebStore.Logging
{
	public enum LogLevel { Info }
}

namespace Melreza.WebStore.Data.Entities
{
	public record Currency(string CurrencyId);
	public record Culture(string CultureId);
	public record GeographicZone(Guid GeographicZoneId);
	public record TaxZone(Guid GeographicZoneId) : GeographicZone(GeographicZoneId);
	public record Seller(GeographicZone[] GeographicZones);
	public record Store(Guid StoreId, Currency[] AvailableCurrencies, Culture[] AvailableCultures, Seller Seller);
	public record Entities(List<Store> Stores);
}

namespace Melreza.WebStore.Data.Burst
{
	public record DataBurstConfiguration(Guid StoreId, string CultureId, string CurrencyId, Guid? TaxZoneId);
}

namespace Melreza.WebStore.Runtime
{
	public class UnitOfWorkContext : IDisposable
	{
		public enum ConstructorType { IgnoreUserAccess }

		public static readonly Entities InMemory = new([]);
		public static UnitOfWorkContext Current;
		public Guid StoreId { get; }
		public Entities Entities => InMemory;
		public StoreContext StoreContext { get; } = new();
		public Logger Logger { get; } = new();

		public UnitOfWorkContext(Guid storeId, ConstructorType constructorType)
		{
			Current = this;
			if (!Entities.Stores.Any(s => s.StoreId == storeId))
				throw new ArgumentException($"No store {storeId}");
			StoreId = storeId;
		}

		public void Dispose() { }
	}

	public class StoreContext
	{
		public WorkerComponentActivator WorkerComponentActivator { get; } = new();
	}

	public class WorkerComponentActivator
	{
		public T GetInstance<T>() where T : new() => new();
	}

	public class Logger
	{
		public void Log(Logging.LogLevel level, Exception exception) => Console.Error.WriteLine($"{level}: {exception.Message}");
	}
}

namespace Melreza.WebStore.Runtime.WorkerComponents
{
	public class DataBurstWorkerComponentBase
	{
		public static DataBurstConfiguration ConfiguredConfiguration;
		public static readonly List<DataBurstConfiguration> BurstConfigurations = [];

		public void Burst() => Burst([ConfiguredConfiguration]);

		public void Burst(List<DataBurstConfiguration> configurations) => BurstConfigurations.AddRange(configurations);
	}
}
