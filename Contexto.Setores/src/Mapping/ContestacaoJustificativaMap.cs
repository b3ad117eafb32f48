/*
 * Maps ContestacaoJustificativa onto CONTESTACAO_JUSTIFICATIVA by binding the key and each
 * property to its column. No relationships, lengths or required flags are configured. CodigoSetor,
 * CodigoJustificativa and CodigoUsuario are stored as plain values here, and any links for them
 * come from EF conventions.
 */
using Contexto.Setores.Entidades;
using System.Data.Entity.ModelConfiguration;

namespace Contexto.Setores.Mapping
{
    public class ContestacaoJustificativaMap : EntityTypeConfiguration<ContestacaoJustificativa>
    {
        public ContestacaoJustificativaMap()
        {
            // Primary Key
            this.HasKey(t => t.Codigo);

            // Table & Column Mappings
            this.ToTable("CONTESTACAO_JUSTIFICATIVA", "Firebird");
            this.Property(t => t.Codigo).HasColumnName("CODIGO");
            this.Property(t => t.CodigoSetor).HasColumnName("CODIGO_SETOR");
            this.Property(t => t.DataColeta).HasColumnName("DATA_COLETA");
            // The latitude and longitude column types follow the entity's property types, because
            // no precision is set here.
            this.Property(t => t.Latitude).HasColumnName("LATITUDE");
            this.Property(t => t.Longitude).HasColumnName("LONGITUDE");
            this.Property(t => t.Endereco).HasColumnName("ENDERECO");
            this.Property(t => t.CodigoJustificativa).HasColumnName("CODIGO_JUSTIFICATIVA");
            this.Property(t => t.Observacao).HasColumnName("OBSERVACAO");
            // Apagado is mapped like any other column. No query filter is applied here.
            this.Property(t => t.Apagado).HasColumnName("APAGADO");
            this.Property(t => t.CodigoUsuario).HasColumnName("CODIGO_USUARIO");
            this.Property(t => t.DataHora).HasColumnName("DATA_HORA");
        }
    }
}
