<?xml version="1.0" encoding="utf-8"?>
<!-- The "allergies" domain of NhinReportDao: the entries of a CDA document's allergy section (LOINC 48765-2), the
     observation of the entry or, in the C32/CCD shape, of its act's entryRelationship, as
     AllergyRpt objects, or, for a section without entries, its text as a DomainMessage; in the object list form
     XmlParser reads. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:cda="urn:hl7-org:v3">
  <xsl:template match="/cda:ClinicalDocument">
    <xsl:variable name="facility" select="cda:author/cda:assignedAuthor/cda:representedOrganization/cda:name"/>
    <list>
      <xsl:for-each select="cda:component/cda:structuredBody/cda:component/cda:section[cda:code/@code = '48765-2']">
        <xsl:for-each select="cda:entry//cda:observation[cda:participant]">
          <veldania.med.mdo.AllergyRpt>
            <Reactants><xsl:value-of select="cda:participant/cda:participantRole/cda:playingEntity/cda:name"/></Reactants>
            <Timestamp><xsl:value-of select="cda:effectiveTime/cda:low/@value"/></Timestamp>
            <Facility><xsl:value-of select="$facility"/></Facility>
          </veldania.med.mdo.AllergyRpt>
        </xsl:for-each>
        <xsl:if test="not(cda:entry)">
          <veldania.med.mdo.DomainMessage>
            <Domain>allergies</Domain>
            <Message><xsl:value-of select="cda:text"/></Message>
            <Facility><xsl:value-of select="$facility"/></Facility>
          </veldania.med.mdo.DomainMessage>
        </xsl:if>
      </xsl:for-each>
    </list>
  </xsl:template>
</xsl:stylesheet>
