/*
 * Maps the ComponenteAcesso entity onto the COMPONENTES_CONTROLLER_ACTIONS table in the Firebird
 * schema. It gives the entity a database-generated key and two required text columns.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.CadastroFormas.Entidades;

namespace Contexto.CadastroFormas.Mapping
{
    public class ComponentesControllersActionsMap : EntityTypeConfiguration<ComponenteAcesso>
    {
        public ComponentesControllersActionsMap()
        {
            this.HasKey(t => t.Codigo);

            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Controller and Action must be non-null and at most 250 characters; unlike the flag
            // columns elsewhere, they are variable-length.
            this.Property(t => t.Controller)
                .IsRequired()
                .HasMaxLength(250);

            this.Property(t => t.Action)
                .IsRequired()
                .HasMaxLength(250);

            // Table & Column Mappings
            this.ToTable("COMPONENTES_CONTROLLER_ACTIONS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.Controller).HasColumnName("CONTROLLER");
            this.Property(t => t.Action).HasColumnName("ACTION");
        }
    }
}
