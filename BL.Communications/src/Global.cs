global using ElraRaLogicalUnit = ElraRa.Infrastructure.Logging.Entites.ElraRaLogicalUnit;
