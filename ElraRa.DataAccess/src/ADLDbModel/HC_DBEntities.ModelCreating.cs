/*
 * Configures how Entity Framework Core maps ResourceLocalizedValues. It sets a unique composite
 * index, column lengths and required rules, and foreign keys to languages, service packages and
 * vendors. It runs when the context builds its model, then passes the same builder to
 * OnModelCreatingPartial so other parts of the partial class can add mappings.
 */
using Microsoft.EntityFrameworkCore;

namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class HC_DBEntities : DbContext
    {
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ResourceLocalizedValues>(entity =>
            {
                // Any two rows sharing all five of these values break the unique index, so the
                // second insert fails at the database rather than in the context.
                entity.HasIndex(e => new { e.LanguageId, e.EntityType, e.ResourceKey, e.SecondaryKey, e.VendorId }, "IX_ResourceLocalizedValues")
                    .IsUnique();

                entity.Property(e => e.Description).HasMaxLength(200);

                entity.Property(e => e.LocalizedValue).IsRequired();

                entity.Property(e => e.ResourceKey)
                    .IsRequired()
                    .HasMaxLength(200);

                entity.Property(e => e.SecondaryKey).HasMaxLength(200);

                entity.HasOne(d => d.Language)
                    .WithMany(p => p.ResourceLocalizedValues)
                    .HasForeignKey(d => d.LanguageId)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_ResourceLocalizedValues_LanguageTable");

                entity.HasOne(d => d.ServicePackage)
                    .WithMany(p => p.ResourceLocalizedValues)
                    .HasForeignKey(d => d.ServicePackageId)
                    .HasConstraintName("FK_ResourceLocalizedValues_ServicePackages");

                entity.HasOne(d => d.Vendor)
                    .WithMany(p => p.ResourceLocalizedValues)
                    .HasForeignKey(d => d.VendorId)
                    .HasConstraintName("FK_ResourceLocalizedValues_VendorTbl");
            });

            // Called last, so mappings added in the partial method can adjust or override the
            // configuration set above.
            OnModelCreatingPartial(modelBuilder);
        }
    }
}
