/*
 * Builds drawing objects from a text stream of tag and value lines: dimensions, ellipses, plain
 * point lists, polylines whose bulges are expanded into arc points, and hatch boundary arcs. Each
 * reader loops on ReadValue to get a tag, reads the value lines that tag owns, and passes any tag
 * it does not handle to SkipCommonGroup or SkipEntityGroup along with an EntityContext created for
 * that call. A handled branch sets line to "" so that a value equal to the terminator string
 * cannot end the loop. The dimension and ellipse readers use the shared DrawArea's styles, blocks
 * and line types, set its active layer, style and line weight, and queue arrow names that are not
 * yet defined in DeferredItems.
 */
using System;
using System.IO;
using ColorStyle;
using DimensionArrows;

namespace DxfImport {
	
	internal partial class DxfReader {
		
		/// <summary>
		/// Reads one dimension record up to its terminator tag. It collects geometry, style
		/// overrides and names, maps the definition points through the inverse OCS matrix, picks a
		/// constructor from the low type bits, then attaches style, text, colour and block data.
		/// Any exception inside returns null, and the stream is left wherever reading stopped.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public QuataFen.Objects.sdDimBase ReadDimension(System.IO.StreamReader reader) {
			try {
				string blockName = "";
				string line = "";
				// The extrusion defaults to +Z, so a record without extrusion tags gets the OCS
				// built from (0,0,1).
				QuataFen.sdGeometry.Point3D extrusion = new QuataFen.sdGeometry.Point3D(0, 0, 1);
				string layerName = StringTable.StringTable.aml(36732);
				int index = 0;
				// -1 means no colour tag was read; ApplyEntityColor receives it as is.
				int color = -1;
				int dimensionType = 0;
				double rotation = 0;
				string styleName = "";
				string textOverride = "";
				string textStyleName = "";
				QuataFen.Objects.Constants.LineWeightEnum lineWeight = QuataFen.Objects.Constants.LineWeightEnum.ByLayer;
				// -1 means the record gave no text-factor override; it is tested at the end before
				// being applied.
				double textFactor = -1;
				string arrowName1 = "";
				string arrowName2 = "";
				// Five definition points, each starting at the origin, so a missing coordinate tag
				// leaves that point at 0.
				QuataFen.sdGeometry.Point3D[] definitionPoints = new QuataFen.sdGeometry.Point3D[5];
				index = 0;
				for (; index < 5; index++) {
					ref QuataFen.sdGeometry.Point3D point = ref definitionPoints[index];
					point = new QuataFen.sdGeometry.Point3D(0, 0, 0);
				}
				EntityContext context = new EntityContext();
				// Overrides go into this private style object, not into the named style in
				// DrawArea.DimStyles, so the shared style stays unchanged.
				QuataFen.Objects.sdDimStyle dimStyle = new QuataFen.Objects.sdDimStyle(null);
				QuataFen.Objects.sdDimStyle foundStyle = null;
				do {
					line = ReadValue(reader);
					// A coordinate triple has a fixed layout: x value, one discarded line, y
					// value, one discarded line, z value. The discarded lines are read but not
					// compared, so the y and z tags must come directly after the x value. The
					// first triple fills slot 3, not slot 0.
					if ((line == StringTable.StringTable.aml(36738))) {
						line = ReadRawValue(reader);
						definitionPoints[3].x = ParseDouble(line);
						line = ReadRawValue(reader);
						line = ReadRawValue(reader);
						definitionPoints[3].y = ParseDouble(line);
						line = ReadRawValue(reader);
						line = ReadRawValue(reader);
						definitionPoints[3].z = ParseDouble(line);
						// Clearing line here stops a coordinate value that happens to equal the
						// terminator string from ending the loop.
						line = "";
					}
					else {
						if ((line == StringTable.StringTable.aml(36746))) {
							line = ReadRawValue(reader);
							definitionPoints[2].x = ParseDouble(line);
							line = ReadRawValue(reader);
							line = ReadRawValue(reader);
							definitionPoints[2].y = ParseDouble(line);
							line = ReadRawValue(reader);
							line = ReadRawValue(reader);
							definitionPoints[2].z = ParseDouble(line);
							line = "";
						}
						else {
							if ((line == StringTable.StringTable.aml(36754))) {
								line = ReadRawValue(reader);
								definitionPoints[0].x = ParseDouble(line);
								line = ReadRawValue(reader);
								line = ReadRawValue(reader);
								definitionPoints[0].y = ParseDouble(line);
								line = ReadRawValue(reader);
								line = ReadRawValue(reader);
								definitionPoints[0].z = ParseDouble(line);
								line = "";
							}
							else {
								if ((line == StringTable.StringTable.aml(36762))) {
									line = ReadRawValue(reader);
									definitionPoints[1].x = ParseDouble(line);
									line = ReadRawValue(reader);
									line = ReadRawValue(reader);
									definitionPoints[1].y = ParseDouble(line);
									line = ReadRawValue(reader);
									line = ReadRawValue(reader);
									definitionPoints[1].z = ParseDouble(line);
									line = "";
								}
								else {
									if ((line == StringTable.StringTable.aml(36770))) {
										line = ReadRawValue(reader);
										definitionPoints[4].x = ParseDouble(line);
										line = ReadRawValue(reader);
										line = ReadRawValue(reader);
										definitionPoints[4].y = ParseDouble(line);
										line = ReadRawValue(reader);
										line = ReadRawValue(reader);
										definitionPoints[4].z = ParseDouble(line);
										line = "";
									}
									else {
										// This tag owns a triple that is read in full and thrown
										// away, which keeps the stream aligned on the next tag.
										if ((line == StringTable.StringTable.aml(36778))) {
											line = ReadRawValue(reader);
											line = ReadRawValue(reader);
											line = ReadRawValue(reader);
											line = ReadRawValue(reader);
											line = ReadRawValue(reader);
											line = "";
										}
										else {
											// The value is parsed but the result is not stored.
											if ((line == StringTable.StringTable.aml(36786))) {
												line = ReadRawValue(reader);
												ParseDouble(line);
												line = "";
											}
											else {
												// The extrusion triple uses the same five-line
												// layout as the definition points and later drives
												// the OCS matrix.
												if ((line == StringTable.StringTable.aml(36794))) {
													line = ReadRawValue(reader);
													extrusion.x = ParseDouble(line);
													line = ReadRawValue(reader);
													line = ReadRawValue(reader);
													extrusion.y = ParseDouble(line);
													line = ReadRawValue(reader);
													line = ReadRawValue(reader);
													extrusion.z = ParseDouble(line);
													line = "";
												}
												else {
													if ((line == StringTable.StringTable.aml(36804))) {
														line = ReadRawValue(reader);
														layerName = line;
														line = "";
													}
													else {
														if ((line == StringTable.StringTable.aml(36810))) {
															line = ReadRawValue(reader);
															color = ParseInt(line);
															line = "";
														}
														else {
															if ((line == StringTable.StringTable.aml(36818))) {
																line = ReadRawValue(reader);
																int typeValue;
																typeValue = ParseInt(line);
																dimensionType = typeValue;
																line = "";
															}
															else {
																// These tags each own one value line, which is read
																// and discarded.
																if ((line == StringTable.StringTable.aml(36826))) {
																	line = ReadRawValue(reader);
																	line = "";
																}
																else {
																	if ((line == StringTable.StringTable.aml(36834))) {
																		line = ReadRawValue(reader);
																		line = "";
																	}
																	else {
																		if ((line == StringTable.StringTable.aml(36842))) {
																			line = ReadRawValue(reader);
																			line = "";
																		}
																		else {
																			if ((line == StringTable.StringTable.aml(36850))) {
																				line = ReadRawValue(reader);
																				line = "";
																			}
																			else {
																				// The override text is taken as the raw line with no
																				// parsing, and is assigned to the dimension after
																				// creation.
																				if ((line == StringTable.StringTable.aml(36858))) {
																					textOverride = ReadRawValue(reader);
																					line = "";
																				}
																				else {
																					if ((line == StringTable.StringTable.aml(36864))) {
																						line = ReadRawValue(reader);
																						line = "";
																					}
																					else {
																						if ((line == StringTable.StringTable.aml(36872))) {
																							line = ReadRawValue(reader);
																							line = "";
																						}
																						else {
																							// The named style is copied into dimStyle when this
																							// tag is read. Any field the copy sets replaces
																							// overrides applied earlier in the stream, so
																							// override entries only win if they come after this
																							// tag. foundStyle is also kept for the arrow blocks
																							// and the active style.
																							if ((line == StringTable.StringTable.aml(36880))) {
																								line = ReadRawValue(reader);
																								styleName = line;
																								foundStyle = DrawArea.DimStyles.Find(styleName);
																								dimStyle.Copy(foundStyle);
																								line = "";
																							}
																							else {
																								// The block name is stored for the dimension and
																								// also added to DrawArea.selectedNames.
																								if ((line == StringTable.StringTable.aml(36886))) {
																									line = ReadRawValue(reader);
																									blockName = line;
																									DrawArea.selectedNames.Add(line);
																									line = "";
																								}
																								else {
																									if ((line == StringTable.StringTable.aml(36892))) {
																										line = ReadRawValue(reader);
																										rotation = ParseDouble(line);
																										line = "";
																									}
																									else {
																										if ((line == StringTable.StringTable.aml(36900))) {
																											line = ReadRawValue(reader);
																											// The integer is cast to the enum directly, with no
																											// range check.
																											lineWeight = ((QuataFen.Objects.Constants.LineWeightEnum)(ParseInt(line)));
																											line = "";
																										}
																										else {
																											// Override section: after this tag a value must
																											// equal the opening marker; otherwise the rest is
																											// treated as normal tags on the next pass of the
																											// outer loop.
																											if ((line == StringTable.StringTable.aml(36910))) {
																												line = ReadValue(reader);
																												if ((line == StringTable.StringTable.aml(36922))) {
																													string key = "";
																													// Inner loop over alternating entries. A line that
																													// is not one of the three value tags causes the next
																													// value to be taken as the override key. A following
																													// line that is one of the three value tags causes
																													// its value to be applied to that key. The loop runs
																													// until a value equals the closing marker.
																													do {
																														line = ReadValue(reader);
																														if (((line == StringTable.StringTable.aml(36938)) 
																																    || (line == StringTable.StringTable.aml(36950)) 
																																    || (line == StringTable.StringTable.aml(36962)))) {
																															
																															// A value tag with no pending key is skipped without
																															// reading its value line.
																															if (!(key == "")) {
																																line = ReadValue(reader);
																																// Flag keys here are true for every value except the
																																// one compared string, so any unexpected value turns
																																// the flag on.
																																if ((key == StringTable.StringTable.aml(36974))) {
																																	dimStyle.TextInsideAlign = !(line == StringTable.StringTable.aml(36982));
																																}
																																else {
																																	if ((key == StringTable.StringTable.aml(36988))) {
																																		dimStyle.TextOutsideAlign = !(line == StringTable.StringTable.aml(36996));
																																	}
																																	else {
																																		if ((key == StringTable.StringTable.aml(37002))) {
																																			dimStyle.ExtLine1 = !(line == StringTable.StringTable.aml(37010));
																																		}
																																		else {
																																			if ((key == StringTable.StringTable.aml(37016))) {
																																				dimStyle.ExtLine2 = !(line == StringTable.StringTable.aml(37024));
																																			}
																																			else {
																																				if ((key == StringTable.StringTable.aml(37030))) {
																																					dimStyle.OverallScale = ParseDouble(line);
																																				}
																																				else {
																																					if ((key == StringTable.StringTable.aml(37038))) {
																																						dimStyle.ArrowSize = ParseDouble(line);
																																					}
																																					else {
																																						if ((key == StringTable.StringTable.aml(37046))) {
																																							dimStyle.DimLine1 = !(line == StringTable.StringTable.aml(37056));
																																						}
																																						else {
																																							if ((key == StringTable.StringTable.aml(37062))) {
																																								dimStyle.DimLine2 = !(line == StringTable.StringTable.aml(37072));
																																							}
																																							else {
																																								if ((key == StringTable.StringTable.aml(37078))) {
																																									int verJust;
																																									verJust = ParseInt(line);
																																									dimStyle.TextVerJust = ((QuataFen.Objects.Constants.DimTextVerJust)(verJust));
																																								}
																																								else {
																																									if ((key == StringTable.StringTable.aml(37086))) {
																																										dimStyle.TextHeight = ParseDouble(line);
																																									}
																																									else {
																																										// The text factor cannot go into dimStyle because it
																																										// belongs to the dimension's text style, which only
																																										// exists after creation, so it is held in
																																										// textFactor.
																																										if ((key == StringTable.StringTable.aml(37096))) {
																																											textFactor = ParseDouble(line);
																																										}
																																										else {
																																											if ((key == StringTable.StringTable.aml(37106))) {
																																												dimStyle.DimGap = ParseDouble(line);
																																											}
																																											else {
																																												if ((key == StringTable.StringTable.aml(37116))) {
																																													// These three flags are true only for the integer 1;
																																													// 0 and any other number give false.
																																													dimStyle.DimLineForce = (ParseInt(line) == 1);
																																												}
																																												else {
																																													if ((key == StringTable.StringTable.aml(37126))) {
																																														dimStyle.TextInside = (ParseInt(line) == 1);
																																													}
																																													else {
																																														if ((key == StringTable.StringTable.aml(37136))) {
																																															dimStyle.DimLineInside = (ParseInt(line) == 1);
																																														}
																																														else {
																																															if ((key == StringTable.StringTable.aml(37146))) {
																																																int dimLineColor;
																																																dimLineColor = ParseInt(line);
																																																// Colour indexes are written into the style's
																																																// existing colour objects through ApplyColorIndex,
																																																// not by replacing them.
																																																ApplyColorIndex(dimStyle.DimLineColor, dimLineColor);
																																															}
																																															else {
																																																if ((key == StringTable.StringTable.aml(37156))) {
																																																	int extLineColor;
																																																	extLineColor = ParseInt(line);
																																																	ApplyColorIndex(dimStyle.ExtLineColor, extLineColor);
																																																}
																																																else {
																																																	if ((key == StringTable.StringTable.aml(37166))) {
																																																		int textColor;
																																																		textColor = ParseInt(line);
																																																		ApplyColorIndex(dimStyle.TextColor, textColor);
																																																	}
																																																	else {
																																																		if ((key == StringTable.StringTable.aml(37176))) {
																																																			dimStyle.DimUnit = ((QuataFen.Objects.Constants.DimentionUnit)(ParseInt(line)));
																																																		}
																																																		else {
																																																			if ((key == StringTable.StringTable.aml(37186))) {
																																																				dimStyle.TextMovement = ((QuataFen.Objects.Constants.TextMoveEnum)(ParseInt(line)));
																																																			}
																																																			else {
																																																				if ((key == StringTable.StringTable.aml(37196))) {
																																																					dimStyle.DimFit = ((QuataFen.Objects.Constants.DimFitEnum)(ParseInt(line)));
																																																				}
																																																				else {
																																																					// Text style and arrow names are only stored here
																																																					// and resolved against DrawArea tables after the
																																																					// dimension is created.
																																																					if ((key == StringTable.StringTable.aml(37206))) {
																																																						textStyleName = line;
																																																					}
																																																					else {
																																																						if ((key == StringTable.StringTable.aml(37216))) {
																																																							arrowName1 = line;
																																																						}
																																																						else {
																																																							if ((key == StringTable.StringTable.aml(37226))) {
																																																								arrowName2 = line;
																																																							}
																																																						}
																																																					}
																																																				}
																																																			}
																																																		}
																																																	}
																																																}
																																															}
																																														}
																																													}
																																												}
																																											}
																																										}
																																									}
																																								}
																																							}
																																						}
																																					}
																																				}
																																			}
																																		}
																																	}
																																}
																																// Resetting the key means each name applies to
																																// exactly one value; a second value tag without a
																																// new name is skipped.
																																key = "";
																															}
																															else {
																																// Any other line is taken as a key-name tag, and the
																																// line after it becomes the key.
																																key = ReadValue(reader);
																															}
																														}
																													}
																													while (!(line == StringTable.StringTable.aml(37236)));
																												}
																											}
																											else {
																												// Unhandled tags go to SkipCommonGroup. Only a
																												// return of 1 clears line; otherwise the tag itself
																												// stays in line and is tested against the
																												// terminator.
																												if ((SkipCommonGroup(line, reader, context) == 1)) {
																													line = "";
																												}
																											}
																										}
																									}
																								}
																							}
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
				while (!(line == StringTable.StringTable.aml(37242)));
				// The OCS matrix is built from the extrusion over an identity start, and its
				// inverse maps the read points before the dimension is built.
				QuataFen.sdGeometry.sdMatrix ocsMatrix = new QuataFen.sdGeometry.sdMatrix();
				ocsMatrix.SetIdentity();
				QuataFen.sdGeometry.sdMath.GetOcsMatrix(extrusion, ocsMatrix);
				// Only four of the five slots are filled: slots 0 and 1 take definition points 0
				// and 1, and slots 2 and 3 take definition points 3 and 4. Definition point 2 is
				// never transformed and is passed to the constructors as read.
				QuataFen.sdGeometry.Point3D[] points = new QuataFen.sdGeometry.Point3D[5];
				points[0] = definitionPoints[0];
				points[1] = definitionPoints[1];
				points[2] = definitionPoints[3];
				points[3] = definitionPoints[4];
				QuataFen.sdGeometry.sdMatrix inverse = ocsMatrix.Inverse();
				inverse.TransFormPts(points);
				// Flag bits 128, 64 and 32 are removed to leave the base type. For example, 160 →
				// 160/128=1 so 32 → 32/64=0 → 32/32=1 so 0, a rotated dimension. Results outside
				// 0–5 return null further down.
				int dimType = dimensionType;
				int flag = (dimType / 128);
				if ((flag >= 1)) {
					dimType = (dimType - 128);
				}
				flag = (dimType / 64);
				if ((flag >= 1)) {
					dimType = (dimType - 64);
				}
				flag = (dimType / 32);
				if ((flag >= 1)) {
					dimType = (dimType - 32);
				}
				// Active style, layer and line weight are set on the shared DrawArea before the
				// Create call and stay set after this method returns.
				if (!(foundStyle == null)) {
					DrawArea.ActiveDimStyle = foundStyle;
				}
				DrawArea.ActiveLayerStr = layerName;
				DrawArea.ActiveLineWeight = lineWeight;
				// Both arrows start as the default arrow block. A style arrow found in
				// DrawArea.Blocks replaces it; a style arrow that is not found keeps the default
				// and is remembered as pending.
				string arrowBlock1 = QuataFen.Objects.sdDrawArea.ConstantDefaultDimArrow;
				string arrowBlock2 = QuataFen.Objects.sdDrawArea.ConstantDefaultDimArrow;
				string pendingArrow1 = "";
				string pendingArrow2 = "";
				if (!(foundStyle == null) && !(foundStyle.ArrowBlock1 == "")) {
					QuataFen.Objects.sdBlock styleBlock1 = DrawArea.Blocks.FindBlock(foundStyle.ArrowBlock1);
					if (!(styleBlock1 == null)) {
						arrowBlock1 = styleBlock1.Name;
					}
					else {
						pendingArrow1 = foundStyle.ArrowBlock1;
					}
				}
				if (!(foundStyle == null) && !(foundStyle.ArrowBlock2 == "")) {
					QuataFen.Objects.sdBlock styleBlock2 = DrawArea.Blocks.FindBlock(foundStyle.ArrowBlock2);
					if (!(styleBlock2 == null)) {
						arrowBlock2 = styleBlock2.Name;
					}
					else {
						pendingArrow2 = foundStyle.ArrowBlock2;
					}
				}
				// Arrow names from the override section are checked after the style's, so a found
				// override block takes precedence over the style arrow, and a missing one becomes
				// the pending name.
				if (!(arrowName1 == "")) {
					QuataFen.Objects.sdBlock overrideBlock1 = DrawArea.Blocks.FindBlock(arrowName1);
					if (!(overrideBlock1 == null)) {
						arrowBlock1 = overrideBlock1.Name;
					}
					else {
						pendingArrow1 = arrowName1;
					}
				}
				if (!(arrowName2 == "")) {
					QuataFen.Objects.sdBlock overrideBlock2 = DrawArea.Blocks.FindBlock(arrowName2);
					if (!(overrideBlock2 == null)) {
						arrowBlock2 = overrideBlock2.Name;
					}
					else {
						pendingArrow2 = arrowName2;
					}
				}
				QuataFen.Objects.sdDimBase dimension = null;
				// Type 0 receives the OCS matrix and rotation as arguments. Every other type gets
				// the matrix applied after creation.
				if ((dimType == 0)) {
					dimension = DrawArea.CreateRotatedDimension(points[0], points[1], definitionPoints[2], ocsMatrix, rotation, arrowBlock1, arrowBlock2);
				}
				else {
					if ((dimType == 1)) {
						dimension = DrawArea.CreateAlignDimension(points[0], points[1], definitionPoints[2], arrowBlock1, arrowBlock2);
					}
					else {
						if ((dimType == 2)) {
							// Type 2 uses transformed slots 3, 2 and 1 (definition points 4, 3 and
							// 1), while type 5 below uses slots 0, 3 and 1 and marks the result as
							// three-point.
							dimension = DrawArea.CreateAngularDimension(points[3], points[2], points[1], definitionPoints[2], arrowBlock1, arrowBlock2);
						}
						else {
							if ((dimType == 3)) {
								// Diameter and radial constructors take no arrow arguments, so the
								// resolved arrow names are set on the result afterwards.
								dimension = DrawArea.CreateDiameterDimension(points[2], points[3], definitionPoints[2], "");
								dimension.ArrowBlock1 = arrowBlock1;
								dimension.ArrowBlock2 = arrowBlock2;
							}
							else {
								if ((dimType == 4)) {
									dimension = DrawArea.CreateRadialDimension(points[2], points[3], definitionPoints[2], "");
									dimension.ArrowBlock1 = arrowBlock1;
									dimension.ArrowBlock2 = arrowBlock2;
								}
								else {
									if ((dimType == 5)) {
										dimension = DrawArea.CreateAngularDimension(points[0], points[3], points[1], definitionPoints[2], arrowBlock1, arrowBlock2);
										((QuataFen.Objects.sdDimAngular)(dimension)).DimAngType = QuataFen.Objects.Constants.DimAngularType._3p;
									}
									else {
										// Any other base type returns null without changing
										// anything further. The active style, layer and line
										// weight set above remain on DrawArea.
										return null;
									}
								}
							}
						}
					}
				}
				// If either arrow name was not found as a block, the dimension is queued with both
				// pending names so they can be resolved after more of the file is read.
				if (((!(pendingArrow1 == "")) 
							|| (!(pendingArrow2 == "")))) {
					DeferredItems.Add(new DeferredEntity(pendingArrow1, pendingArrow2, dimension));
				}
				// The style with overrides is attached first; text override, text style, colour
				// and text factor are applied after it.
				dimension.SetDimStyle(dimStyle);
				dimension.TextOverride = textOverride;
				// A text style name is used only if DrawArea.TextStyles has it, and then its
				// settings are copied into the dimension's own text style.
				if (!(textStyleName == "")) {
					QuataFen.Objects.sdTextStyle textStyle = DrawArea.TextStyles.FindStyle(textStyleName);
					if (!(textStyle == null)) {
						dimension.TextStyle.CopyFrom(textStyle);
					}
				}
				ApplyEntityColor(dimension, color);
				// Applied after CopyFrom so the per-dimension factor wins over the named text
				// style's value.
				if (!(textFactor == -1)) {
					dimension.TextStyle.TextFactor = textFactor;
				}
				// Each of types 0–5 sets BlockName from the record; types 1–5 first apply the OCS
				// matrix to the created dimension.
				if ((dimType == 0)) {
					dimension.BlockName = blockName;
				}
				else {
					if ((dimType == 1)) {
						dimension.ApplyMatrix(ocsMatrix);
						dimension.BlockName = blockName;
					}
					else {
						if (((dimType == 3) 
									|| (dimType == 4))) {
							dimension.ApplyMatrix(ocsMatrix);
							dimension.BlockName = blockName;
						}
						else {
							if (((dimType == 2) 
										|| (dimType == 5))) {
								dimension.ApplyMatrix(ocsMatrix);
								dimension.BlockName = blockName;
							}
						}
					}
				}
				// A linked block found in BlockTable is moved by the z of transformed slot 2
				// (definition point 3) and flagged MovedToElevation.
				if (!(dimension.BlockName == "")) {
					QuataFen.Objects.sdBlock dimensionBlock;
					dimensionBlock = (DrawArea.Blocks.BlockTable[blockName] as QuataFen.Objects.sdBlock);
					if (!(dimensionBlock == null)) {
						dimensionBlock.Move(new QuataFen.sdGeometry.Point3D(0, 0, points[2].z));
						dimensionBlock.MovedToElevation = true;
					}
				}
				// The context filled by SkipCommonGroup applies its colour last, after
				// ApplyEntityColor.
				context.ApplyColor(dimension);
				return dimension;
			}
			catch (System.Exception) {
			}
			// Reached only through the empty catch: a parse or lookup failure inside the try gives
			// null instead of a partial dimension.
			return null;
		}
		/// <summary>
		/// Reads one ellipse record up to its terminator. It collects centre, major axis, ratio,
		/// parameters, extrusion and display properties, then builds the ellipse frame from the
		/// extrusion and major axis and sets radii and angles. Unlike the dimension reader, each
		/// coordinate here has its own tag.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public QuataFen.Objects.sdEllipse ReadEllipse(System.IO.StreamReader reader) {
			string line = "";
			QuataFen.sdGeometry.Point3D center = new QuataFen.sdGeometry.Point3D(0, 0, 0);
			QuataFen.sdGeometry.Point3D extrusion = new QuataFen.sdGeometry.Point3D(0, 0, 1);
			string layerName = StringTable.StringTable.aml(37248);
			double ratio = 0;
			QuataFen.sdGeometry.Point3D majorAxis = new QuataFen.sdGeometry.Point3D(0, 0, 0);
			double startParam = 0;
			// The end parameter defaults to 2π, so a record without start or end tags gives a full
			// ellipse from 0 to 360 degrees.
			double endParam = 2 * Math.PI;
			string lineType = StringTable.StringTable.aml(37254);
			int color = -1;
			QuataFen.Objects.Constants.LineWeightEnum lineWeight = QuataFen.Objects.Constants.LineWeightEnum.ByLayer;
			double lineTypeScale = 1;
			EntityContext context = new EntityContext();
			do {
				line = ReadValue(reader);
				if ((line == StringTable.StringTable.aml(37272))) {
					line = ReadValue(reader);
					center.x = ParseDouble(line);
					line = "";
				}
				else {
					if ((line == StringTable.StringTable.aml(37280))) {
						line = ReadValue(reader);
						center.y = ParseDouble(line);
						line = "";
					}
					else {
						if ((line == StringTable.StringTable.aml(37288))) {
							line = ReadValue(reader);
							center.z = ParseDouble(line);
							line = "";
						}
						else {
							if ((line == StringTable.StringTable.aml(37296))) {
								line = ReadRawValue(reader);
								lineTypeScale = ParseDouble(line);
								line = "";
							}
							else {
								if ((line == StringTable.StringTable.aml(37304))) {
									line = ReadRawValue(reader);
									int weightValue;
									weightValue = ParseInt(line);
									lineWeight = ((QuataFen.Objects.Constants.LineWeightEnum)(weightValue));
									line = "";
								}
								else {
									if ((line == StringTable.StringTable.aml(37314))) {
										line = ReadValue(reader);
										majorAxis.x = ParseDouble(line);
										line = "";
									}
									else {
										if ((line == StringTable.StringTable.aml(37322))) {
											line = ReadValue(reader);
											majorAxis.y = ParseDouble(line);
											line = "";
										}
										else {
											if ((line == StringTable.StringTable.aml(37330))) {
												line = ReadValue(reader);
												majorAxis.z = ParseDouble(line);
												line = "";
											}
											else {
												if ((line == StringTable.StringTable.aml(37338))) {
													line = ReadValue(reader);
													ratio = ParseDouble(line);
													line = "";
												}
												else {
													if ((line == StringTable.StringTable.aml(37346))) {
														line = ReadValue(reader);
														startParam = ParseDouble(line);
														line = "";
													}
													else {
														if ((line == StringTable.StringTable.aml(37354))) {
															line = ReadValue(reader);
															endParam = ParseDouble(line);
															line = "";
														}
														else {
															if ((line == StringTable.StringTable.aml(37362))) {
																line = ReadValue(reader);
																extrusion.x = ParseDouble(line);
																line = "";
															}
															else {
																if ((line == StringTable.StringTable.aml(37372))) {
																	line = ReadValue(reader);
																	extrusion.y = ParseDouble(line);
																	line = "";
																}
																else {
																	if ((line == StringTable.StringTable.aml(37382))) {
																		line = ReadValue(reader);
																		extrusion.z = ParseDouble(line);
																		line = "";
																	}
																	else {
																		if ((line == StringTable.StringTable.aml(37392))) {
																			line = ReadRawValue(reader);
																			layerName = line;
																			line = "";
																		}
																		else {
																			if ((line == StringTable.StringTable.aml(37398))) {
																				line = ReadRawValue(reader);
																				lineType = line;
																			}
																			else {
																				if ((line == StringTable.StringTable.aml(37404))) {
																					line = ReadRawValue(reader);
																					color = ParseInt(line);
																					line = "";
																				}
																				else {
																					// Unhandled tags go to SkipEntityGroup, not
																					// SkipCommonGroup; only a return of 1 clears line
																					// before the terminator test.
																					if ((SkipEntityGroup(line, reader, context) == 1)) {
																						line = "";
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			while (!(line == StringTable.StringTable.aml(37412)));
			// After the loop the ellipse is assembled. The frame is rotated into the
			// extrusion/major-axis system and then moved to the centre.
			QuataFen.Objects.sdEllipse ellipse = new QuataFen.Objects.sdEllipse();
			ellipse.InitializeOCSAxis();
			QuataFen.sdGeometry.sdMatrix axisMatrix = new QuataFen.sdGeometry.sdMatrix();
			// The major axis is read as an offset from the centre, so centre plus axis gives the
			// end of the major axis.
			QuataFen.sdGeometry.Point3D majorEnd = (majorAxis + center);
			// The axis matrix is built from the extrusion and the major-axis direction and then
			// applied to the first four frame points.
			QuataFen.sdGeometry.sdMath.GetMatrixAx(extrusion, majorAxis, axisMatrix);
			axisMatrix.TransFormPts(ellipse.Frame, 4);
			int index;
			index = 0;
			// Each frame point is moved by the centre one component at a time; the three refs all
			// refer to the same element.
			for (; (index < 4); index++) {
				ref QuataFen.sdGeometry.Point3D xPoint = ref ellipse.Frame[index];
				xPoint.x = (xPoint.x + center.x);
				ref QuataFen.sdGeometry.Point3D yPoint = ref ellipse.Frame[index];
				yPoint.y = (yPoint.y + center.y);
				ref QuataFen.sdGeometry.Point3D zPoint = ref ellipse.Frame[index];
				zPoint.z = (zPoint.z + center.z);
			}
			// The major radius is the length of the axis vector. For example, an axis of (3,4,0)
			// gives 5, and with ratio 0.5 the minor radius set below is 2.5.
			double majorRadius = majorEnd.Distance(center);
			ellipse.VertexList[0] = center;
			// The start and end parameters are converted straight to degrees, for example 2π →
			// 360.
			ellipse.StartAngle = QuataFen.sdGeometry.sdMath.ToDegree(startParam);
			ellipse.EndAngle = QuataFen.sdGeometry.sdMath.ToDegree(endParam);
			ellipse.SetRadii(majorRadius, (majorRadius * ratio));
			ellipse.MouseUpEvent();
			ellipse.DrawArea = DrawArea;
			ellipse.LayerName = layerName;
			// Colour is applied through ApplyEntityColor first and then through the context at the
			// end, the same order as for dimensions.
			ApplyEntityColor(ellipse, color);
			// The line type name is looked up in DrawArea.LineTypes; the result of Find is
			// assigned as is.
			ellipse.LineType = DrawArea.LineTypes.Find(lineType);
			ellipse.LineWeight = lineWeight;
			ellipse.LineTypeScale = lineTypeScale;
			context.ApplyColor(ellipse);
			return ellipse;
		}
		/// <summary>
		/// Reads vertices until count of them have been read from the second coordinate-tag pair.
		/// Points from the first pair are added too but do not count. Because the loop is do-while,
		/// at least one tag is read even when count is 0.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public QuataFen.sdGeometry.Point3DList ReadPoints(System.IO.StreamReader reader, int count) {
			// Only vertices from the second coordinate pair count towards the total.
			int readCount = 0;
			// x and y persist between tags, so a y tag with no new x reuses the last x. Every
			// point gets z = 0.
			double x = 0;
			double y = 0;
			QuataFen.sdGeometry.Point3DList points = new QuataFen.sdGeometry.Point3DList();
			string line;
			EntityContext context = new EntityContext();
			do {
				line = ReadValue(reader);
				// SkipCommonGroup sees each tag before the coordinate tests, so a tag it handles
				// is never read as a coordinate.
				if ((SkipCommonGroup(line, reader, context) == 1)) {
					line = "";
				}
				else {
					if ((line == StringTable.StringTable.aml(37418))) {
						line = ReadValue(reader);
						x = ParseDouble(line);
					}
					else {
						if ((line == StringTable.StringTable.aml(37426))) {
							line = ReadValue(reader);
							y = ParseDouble(line);
							points.Add(new QuataFen.sdGeometry.Point3D(x, y, 0));
						}
						else {
							if ((line == StringTable.StringTable.aml(37434))) {
								line = ReadValue(reader);
								x = ParseDouble(line);
							}
							else {
								if ((line == StringTable.StringTable.aml(37442))) {
									line = ReadValue(reader);
									y = ParseDouble(line);
									points.Add(new QuataFen.sdGeometry.Point3D(x, y, 0));
									// For example, with count 2 and the sequence first-pair,
									// second-pair, first-pair, second-pair, the list ends with
									// four points and the loop stops after the fourth.
									readCount = (readCount + 1);
								}
							}
						}
					}
				}
			}
			while ((readCount < count));
			return points;
		}
		/// <summary>
		/// Reads polyline vertices and bulge values up to a terminator tag. It then builds a flat
		/// point list in which each non-zero bulge is replaced by the points of the matching arc.
		/// The vertex count argument is not used by the loop.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public QuataFen.sdGeometry.Point3DList ReadBulgePolyline(System.IO.StreamReader reader, int count) {
			double x = 0;
			double y = 0;
			QuataFen.sdGeometry.Point3DList result = new QuataFen.sdGeometry.Point3DList();
			string line;
			// items keeps points and BulgeVertex entries in stream order, so the output keeps the
			// same order. vertices keeps only the points, for index lookups.
			System.Collections.ArrayList items = new System.Collections.ArrayList();
			QuataFen.sdGeometry.Point3DList vertices = new QuataFen.sdGeometry.Point3DList();
			EntityContext context = new EntityContext();
			BulgeVertex bulge;
			do {
				line = ReadValue(reader);
				if ((SkipCommonGroup(line, reader, context) == 1)) {
					line = "";
				}
				else {
					if ((line == StringTable.StringTable.aml(37450))) {
						line = ReadValue(reader);
						x = ParseDouble(line);
					}
					else {
						if ((line == StringTable.StringTable.aml(37458))) {
							line = ReadValue(reader);
							y = ParseDouble(line);
							vertices.Add(new QuataFen.sdGeometry.Point3D(x, y, 0));
							items.Add(new QuataFen.sdGeometry.Point3D(x, y, 0));
						}
						else {
							if ((line == StringTable.StringTable.aml(37466))) {
								line = ReadValue(reader);
								// A bulge is tied to the most recently read vertex by its index. A
								// bulge that comes before any vertex gets -1.
								bulge = new BulgeVertex((vertices.Count - 1), ParseDouble(line));
								items.Add(bulge);
							}
						}
					}
				}
			}
			while (!(line == StringTable.StringTable.aml(37474)));
			// One more value line after the terminator tag is read and dropped.
			line = ReadValue(reader);
			QuataFen.sdGeometry.sdMatrix matrix = new QuataFen.sdGeometry.sdMatrix();
			// The arc is built with an identity matrix, so the bulge arcs lie in the plane of the
			// read XY coordinates.
			matrix.SetIdentity();
			for (int index = 0; (index < items.Count); index++) {
				if ((items[index] is BulgeVertex)) {
					BulgeVertex vertex = (items[index] as BulgeVertex);
					QuataFen.sdGeometry.Point3D startPoint;
					// Index -1 (a bulge before the first vertex) starts from the last vertex.
					if ((vertex.VertexIndex <= -1)) {
						startPoint = vertices[(vertices.Count - 1)];
					}
					else {
						startPoint = vertices[vertex.VertexIndex];
					}
					QuataFen.sdGeometry.Point3D endPoint;
					// A bulge on the last vertex wraps to vertex 0. For example, with vertices P0
					// and P1, a bulge on P1 has index 1, 1+1 ≥ 2, so its arc goes from P1 back to
					// P0 and closes the shape.
					if (((vertex.VertexIndex + 1) 
								>= vertices.Count)) {
						endPoint = vertices[0];
					}
					else {
						endPoint = vertices[(vertex.VertexIndex + 1)];
					}
					double bulgeValue = vertex.Bulge;
					// A zero bulge adds no points, so a straight segment is just its two vertices
					// in the list.
					if (!((bulgeValue == 0))) {
						QuataFen.Objects.sdArc arc = ArcFromBulge(startPoint, endPoint, matrix, bulgeValue);
						// The arc's points are regenerated first, and every point GetAllPoint
						// returns is then added after the vertex it belongs to.
						arc.RegenPoints(true);
						QuataFen.sdGeometry.Point3DList arcPoints = new QuataFen.sdGeometry.Point3DList();
						arc.GetAllPoint(arcPoints);
						for (int pointIndex = 0; (pointIndex < arcPoints.Count); pointIndex++) {
							result.Add(arcPoints[pointIndex]);
						}
					}
				}
				else {
					result.Add(((QuataFen.sdGeometry.Point3D)(items[index])));
				}
			}
			return result;
		}
		/// <summary>
		/// Reads the centre, radius and angles of a hatch boundary arc until the direction tag is
		/// found. It then reads the direction flag and returns a HatchArc with its angles
		/// normalised. The centre always has z = 0.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public QuataFen.Objects.HatchArc ReadHatchArc(System.IO.StreamReader reader) {
			double centerX = 0;
			double centerY = 0;
			string line;
			double radius = 0;
			double startAngle = 0;
			double endAngle = 0;
			bool counterClockwise = true;
			EntityContext context = new EntityContext();
			// This loop has no condition and ends only at the break on the direction tag, so every
			// other tag, known or not, is read through first.
			while (true) {
				line = ReadValue(reader);
				if ((SkipCommonGroup(line, reader, context) == 1)) {
					line = "";
				}
				else {
					if ((line == StringTable.StringTable.aml(37482))) {
						line = ReadValue(reader);
						centerX = ParseDouble(line);
					}
					else {
						if ((line == StringTable.StringTable.aml(37490))) {
							line = ReadValue(reader);
							centerY = ParseDouble(line);
						}
						else {
							if ((line == StringTable.StringTable.aml(37498))) {
								line = ReadValue(reader);
								radius = ParseDouble(line);
							}
							else {
								if ((line == StringTable.StringTable.aml(37506))) {
									line = ReadValue(reader);
									startAngle = ParseDouble(line);
								}
								else {
									if ((line == StringTable.StringTable.aml(37514))) {
										line = ReadValue(reader);
										endAngle = ParseDouble(line);
									}
									else {
										// The loop breaks before the direction value is read,
										// which is why that value is read just after the loop.
										if ((line == StringTable.StringTable.aml(37522))) {
											break;
										}
									}
								}
							}
						}
					}
				}
			}
			line = ReadValue(reader);
			int flag = ParseInt(line);
			// Only the integer 1 gives counter-clockwise; 0 and any other value give clockwise,
			// replacing the initial true.
			if ((flag == 1)) {
				counterClockwise = true;
			}
			else {
				counterClockwise = false;
			}
			QuataFen.Objects.HatchArc arc = new QuataFen.Objects.HatchArc();
			arc.StartAngle = startAngle;
			arc.EndAngle = endAngle;
			arc.Radius = radius;
			arc.center = new QuataFen.sdGeometry.Point3D(centerX, centerY, 0);
			arc.counterClockWiseFlag = counterClockwise;
			// The angles are stored as read from the stream and only adjusted by NormalizeAngles
			// once the direction flag is set.
			arc.NormalizeAngles();
			return arc;
		}
	}
}
