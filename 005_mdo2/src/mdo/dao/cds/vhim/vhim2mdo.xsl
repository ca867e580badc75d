<?xml version="1.0" encoding="utf-8"?>
<!-- The CDS parser of allergy, outpatient prescription and vital sign records: VHIM records (after the
     Evaluator's transforms) as AllergyRpt, Rxop and Observation objects, in the object list form XmlParser reads. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:template match="/*">
    <list><xsl:apply-templates select="allergy | prescription | vital"/></list>
  </xsl:template>
  <xsl:template match="allergy">
    <veldania.med.mdo.AllergyRpt>
      <Id><xsl:value-of select="@id"/></Id>
      <Reactants><xsl:value-of select="agent"/></Reactants>
      <Timestamp><xsl:value-of select="observationTime"/></Timestamp>
      <Facility><xsl:value-of select="facility"/></Facility>
    </veldania.med.mdo.AllergyRpt>
  </xsl:template>
  <xsl:template match="prescription">
    <veldania.med.mdo.Rxop>
      <Id><xsl:value-of select="@id"/></Id>
      <Name><xsl:value-of select="drugName"/></Name>
      <Status><xsl:value-of select="status"/></Status>
      <Rem><xsl:value-of select="numberOfRefillsRemaining"/></Rem>
      <Cost><xsl:value-of select="costFill"/></Cost>
      <Qty><xsl:value-of select="originalDispense/quantityDispensed/value"/></Qty>
      <Sig><xsl:value-of select="sig"/></Sig>
      <Facility><xsl:value-of select="facility"/></Facility>
    </veldania.med.mdo.Rxop>
  </xsl:template>
  <xsl:template match="vital">
    <veldania.med.mdo.Observation>
      <Id><xsl:value-of select="@id"/></Id>
      <TypeTitle><xsl:value-of select="type"/></TypeTitle>
      <ObservationValue><xsl:value-of select="value"/></ObservationValue>
      <Timestamp><xsl:value-of select="observationTime"/></Timestamp>
      <Facility><xsl:value-of select="facility"/></Facility>
    </veldania.med.mdo.Observation>
  </xsl:template>
</xsl:stylesheet>
