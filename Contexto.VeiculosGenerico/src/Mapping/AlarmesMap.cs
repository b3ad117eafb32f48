/*
 * Maps the Alarme entity onto the ALARMES table, sets text constraints and links it optionally to
 * an OperacaoTecnologia. Unlike the identity keys in the neighbouring maps, Codigo is not
 * generated by the database, so the caller must assign it before inserting.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Contexto.VeiculosGenerico.Entidades;

namespace Contexto.VeiculosGenerico.Mapping
{
    public class AlarmesMap : EntityTypeConfiguration<Alarme>
    {
        #region Metodos

        public AlarmesMap()
        {
            // Primary Key
            HasKey(t => t.Codigo);
            Property(t => t.Codigo).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            Property(t => t.Descricao).HasMaxLength(250);
            // Modelo and Apagado are required single-character fixed-width columns, so a null
            // value is not accepted.
            Property(t => t.Modelo).IsRequired().IsFixedLength().HasMaxLength(1);
            Property(t => t.Apagado).IsRequired().IsFixedLength().HasMaxLength(1);

            // Table & Column Mappings
            ToTable("ALARMES", "Firebird");

            Property(t => t.Codigo)
                .HasColumnName("CODIGO");

            Property(t => t.Descricao)
                .HasColumnName("DESCRICAO");

            Property(t => t.CodigoEmpresa)
                .HasColumnName("CODIGOEMPRESA");

            Property(t => t.Modelo)
                .HasColumnName("MODELO");

            Property(t => t.Apagado)
                .HasColumnName("APAGADO");

            Property(t => t.CodigoTecnologia)
                .HasColumnName("CODIGOTECNOLOGIA");

            // CodigoOperacoes is also the foreign key of the optional relationship below, so an
            // alarm may have no OperacaoTecnologia. The related entity lists its alarms in a
            // collection named Alarme.
            Property(t => t.CodigoOperacoes)
                .HasColumnName("CODIGOOPERACOES");

            // Relationships
            HasOptional(t => t.OperacaoTecnologia)
                .WithMany(t => t.Alarme)
                .HasForeignKey(d => d.CodigoOperacoes);
        }

        #endregion

    }
}
