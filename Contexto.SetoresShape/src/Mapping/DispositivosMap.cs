using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using Contexto.SetoresShape.Entidades;

namespace Contexto.SetoresShape.Mapping
{
    /// <summary>
    /// Maps Dispositivos onto DISPOSITIVOS, the tracking devices linked to the vehicles.
    /// </summary>
    public class DispositivosMap : EntityTypeConfiguration<Dispositivos>
    {
        public DispositivosMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);
            // Unlike the identity keys elsewhere, Codigo is not generated by the database. The
            // caller must assign a unique value before insert, or new devices left at 0 collide.
            this.Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // Properties
            this.Property(t => t.NumeroSerie)
                .HasMaxLength(64);

            this.Property(t => t.Apagado)
                .IsRequired()
                .IsFixedLength()
                .HasMaxLength(1);

            // StatusIgnicao is one fixed character but optional, unlike Apagado above.
            this.Property(t => t.StatusIgnicao)
                .IsFixedLength()
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("DISPOSITIVOS", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.NumeroSerie).HasColumnName("NUMERO_SERIE");
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.StatusIgnicao).HasColumnName("STATUS_IGNICAO");
            this.Property(t => t.CodigoTipoDispositivo).HasColumnName("CODIGOTIPODISPOSITIVO");
            this.Property(t => t.Conectado).HasColumnName("CONECTADO");
        }
    }
}
