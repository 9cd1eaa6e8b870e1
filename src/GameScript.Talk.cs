/*
 * Drives the in-game dialogue panel. Talk takes an NPC id, a topic and a line index, sets the
 * speaker name and portrait, and then either sends one line of text to menuTalking through a "Set"
 * message or starts the ExitTalking coroutine to close the conversation. The three arguments are
 * stored in talkNpc, talkTopic and talkLine, and most branches increment talkLine after showing
 * text, so the stored state points at the next line. Some steps also change game progress:
 * allegianceQuest followed by LevelUpAllegiance, questline and arena flags saved through
 * PlayerPrefs, SpawnerScript counters, and item drops spawned in the world.
 */
using UnityEngine;

//This script handles spawning objects in the world, and has some global variables/methods related to that.
public partial class GameScript : MonoBehaviour
{

    /// <summary>
    /// Shows one step of a conversation. npc selects the speaker (ids 0 to 17 and 99 have
    /// branches), topic selects a script within speakers that use it, and line is the zero-based
    /// position in that script. A step either sets text and advances talkLine, or ends the talk. A
    /// few steps instead jump to another topic by setting talkLine back to 0 and rewriting
    /// talkTopic. Ids with no branch still update the portrait, the stored state and the name
    /// label.
    /// </summary>
    public void Talk(int npc, int topic, int line) {
        // The hover item display is hidden on every call, before any branch runs.
        hoverItem.SetActive(false);
        // An open inventory is closed for any speaker id except -1, which leaves it open.
        if (inventoryOpen && npc != -1) { inventoryMain.SetActive(false); inventoryOpen = false; }
        var imgID = npc;
        // The portrait index normally equals the NPC id. npc 16 reuses portrait 8, so those two
        // ids also share a face, just as their branches share a display name.
        if (npc == 16) { imgID = 8; }
        // The material path is built from the index, e.g. npc 3 loads mat/por/portrait3 and npc 16
        // loads mat/por/portrait8. Resources.Load gives null when nothing exists at the path, and
        // the as cast then leaves null as the material.
        talkingPortrait.GetComponent<Renderer>().material = Resources.Load("mat/por/portrait" + imgID) as Material;
        // The incoming arguments are stored before branching. Any branch that writes talkLine or
        // talkTopic overwrites these stored values, not the parameters.
        talkNpc = npc;
        talkTopic = topic;
        talkLine = line;
        // Id 99 carries one-off warnings chosen by topic. Each warning is a single line followed
        // by the exit, except topic 21, which has a second line.
        if (npc == 99) {//This is always lenny
            txtTalkingName[0].text = "Lenny";
            if (line == 0) {//Initial Message Mode
                // talkLine is advanced before the topic is matched. A topic outside 0 to 21
                // therefore shows no new text, yet still moves the stored line to 1, and the
                // following step exits.
                talkLine++;
                if (topic == 0) {//Warning -- Chaac Mode
                    menuTalking.SendMessage("Set", "小心！乌拉格拉克正朝你那边赶去而且他看起来非常的\n生气！！！");
                }else if (topic == 1) {//Warning -- Dimetra vines Mode
                    menuTalking.SendMessage("Set", "如果我是你的话，我会非常小心地触碰那些藤蔓的。");
                }else if (topic == 2) {//Warning -- Scali Forge Mode
                    menuTalking.SendMessage("Set", "我在这个区域中发现了一个巨大的热量源。要\n当心。");
                }else if (topic == 3) {//Warning -- Dimetra Scuttler Mode
                    menuTalking.SendMessage("Set", "哦不，是巢灵！快跑向传送门！！！");
                }else if (topic == 4) {//bewarecaves
                    menuTalking.SendMessage("Set", "有人说这些洞穴是岩石甲虫的巢穴。");
                } else if (topic == 5) {//dontmineore
                    menuTalking.SendMessage("Set", "不要开采这些矿石。岩石甲虫可不喜欢那样的情况发生。");
                }else if (topic == 6) {//Warning -- beetle
                    menuTalking.SendMessage("Set", "岩石甲虫！快跑！！！");
                }else if (topic == 7) {//Warning -- minerals
                    menuTalking.SendMessage("Set", "史露米看起来还不错，但我可不想离它们太近。\n你相信吗，有人竟然把它们当做宠物养？");
                }else if (topic == 8) {//Warning -- Dark Minerman
                    menuTalking.SendMessage("Set", "哦不……发来的报告上说在这片区域中发现了一只残暴的史露米。别再杀害他的朋友了！");
                }else if (topic == 9) {//werehamster minions
                    menuTalking.SendMessage("Set", "你死定了！！！快去传送门！");
                } else if (topic == 10) {
                    // The player's current name, Menuu.curName, is spliced into this line.
                    menuTalking.SendMessage("Set", "嘿" + Menuu.curName + "，我总感觉有些不对……");
                } else if (topic == 11) {
                    menuTalking.SendMessage("Set", "太空海盗！他们来抢你的战利品了！！！");
                } else if (topic == 12) {
                    menuTalking.SendMessage("Set", "我的感应器显示了这片区域中出现了一只闪光虫。尝试\n捕捉到这个珍贵的资源！");
                } else if (topic == 13) {
                    menuTalking.SendMessage("Set", "陨石雨来袭！快跑啊！");
                } else if (topic == 14) {
                    menuTalking.SendMessage("Set", "触碰那些疫病虫巢让疫病兽变得脆弱！");
                } else if (topic == 15) {
                    menuTalking.SendMessage("Set", "他现在很脆弱！快攻击他！");//eradicator weak
                } else if (topic == 16) {
                    menuTalking.SendMessage("Set", "当心点，学员。地狱守望恶魔是非常强大的！");//hellkeeper
                } else if (topic == 17) {
                    menuTalking.SendMessage("Set", "毁灭者已经被削弱了！现在任何武器\n都能对他造成伤害了！");
                } else if (topic == 18) {
                    menuTalking.SendMessage("Set", "毁灭者的护盾复原了！再次使用超级武器\n射击它。");
                } else if (topic == 19) {
                    menuTalking.SendMessage("Set", "哦不！！毁灭者正在蹂躏机械城！\n用超级武器攻击他的头部来削弱他！");
                } else if (topic == 20) {
                    menuTalking.SendMessage("Set", "毁灭者……他杀死了阿特拉斯……");//vabbleboss
                } else if (topic == 21) {
                    menuTalking.SendMessage("Set", "阿特拉斯打败了毁灭者，然而在对抗过程中却死去了……");//vabbleboss
                }
            }else if (line == 1) {//Exit Message - Resume
                // Only topic 21 has a follow-up line. For it talkLine moves to 2, so the step
                // after that falls into the final exit branch.
                talkLine++;
                if (topic == 21) {
                    menuTalking.SendMessage("Set", "我从来没跟他说过我的感受。我……我是不会让你\n破坏银河舰队的，叛徒！");
                } else {
                    StartCoroutine(ExitTalking());
                }
            }else {//Exit Message
                StartCoroutine(ExitTalking());
            }
        } else if (npc == 0) {//This is always the helper bot npc
            txtTalkingName[0].text = "助手机器人 XVII";
            if (line == 0) {//Initial Message Mode
                menuTalking.SendMessage("Set", "晚上好，主人。助手机器人正在待命。");
                talkLine++;
            } else if (line == 1) {//Tutorial Message Mode
                menuTalking.SendMessage("Set", "你可以使用（TAB）键打开你的物品栏。如果要\n进入菜单界面检视其他控制键的话，按下\n(ESC)键就行了。");
                talkLine++;
            } else if (line == 2) {//FAQ Entry
                menuTalking.SendMessage("Set", "请别像其他人那样牺牲了，主人。");
                talkLine++;
            } else {//Exit Message
                StartCoroutine(ExitTalking());
            }
        }else if (npc == 1) {//Lieutenant Atlas (General Quest)
            txtTalkingName[0].text = "阿特拉斯船长";
            // The quest chain below runs only when Menuu.curAllegiance is 0; any other allegiance
            // gets the three-line refusal at the end of this branch. Each quest-giving step writes
            // allegianceQuest to the number of a later topic in this chain: 2, 4, 6, 7 and 8.
            if (Menuu.curAllegiance == 0) {
                if (topic == 1) {//Look for power
                    if (line == 0) {//Initial Message Mode
                        menuTalking.SendMessage("Set", "这个该死的以太反应器不起作用了。看起来\n我需要找到一枚全新的以太水晶\n让这个东西重新运转起来。");
                        talkLine++;
                    } else if (line == 1) {//QUEST GIVEN
                        menuTalking.SendMessage("Set", "嘿，看来你是一名强大而且聪明的学员。你不如帮我\n去荒凉峡谷取一枚来吧。我听说他们在那里布置了很多\n那种又大又圆的泰伦罗格怪物。");
                        talkLine++;
                        allegianceQuest = 2;
                        LevelUpAllegiance();
                    } else if (line == 2) {//Post Quest
                        menuTalking.SendMessage("Set", "不过，不用太过担心。");
                        talkLine++;
                    } else {
                        StartCoroutine(ExitTalking());
                    }
                }else if (topic == 2) {//Remind me to fix antimatter source
                    if (line == 0) {//Initial Message Mode
                        menuTalking.SendMessage("Set", "不过，不用太过担心。");
                        talkLine++;
                    } else {
                        StartCoroutine(ExitTalking());
                    }
                } else if (topic == 3) {//Quest give: get justicite from ancient ruins
                    if (line == 0) {//Initial Message Mode
                        menuTalking.SendMessage("Set", "干得好，学员！\n");
                        talkLine++;
                    } else if (line == 1) {
                        menuTalking.SendMessage("Set", "只要我们的反应器恢复正常，我们就能查到\n毁灭者的行踪了。");
                        talkLine++;
                    } else if (line == 2) {
                        menuTalking.SendMessage("Set", "我们还算走运了，我们的科学家们已经在研制一种\n超级武器，或许能够给毁灭者带来些麻烦。\n一旦他们取得进展我会回来通知你的。");
                        talkLine++;
                    } else if (line == 3) {
                        menuTalking.SendMessage("Set", "总之，似乎有种强烈的干扰\n从古老废墟的星系中传来。你不如先去那里查看一些，\n然后再回来向我汇报。");
                        talkLine++;
                        allegianceQuest = 4;
                        LevelUpAllegiance();
                    } else {
                        StartCoroutine(ExitTalking());
                    }
                } else if (topic == 4) {//QUEST SET ALREADY -- Noticeboard: Ancient Ruins
                    // Topic 4 repeats where to go in one line and then exits, without changing any
                    // progress.
                    if (line == 0) {//Initial Message Mode
                        menuTalking.SendMessage("Set", "去查看古老废墟再回来向我汇报。");
                        talkLine++;
                    } else {
                        StartCoroutine(ExitTalking());
                    }
                } else if (topic == 5) {//Quest get crystal chunk
                    if (line == 0) {//Initial Message Mode
                        menuTalking.SendMessage("Set", "我真不敢相信你竟然与毁灭者面对面地相遇了，\n而且还活了下来");
                        talkLine++;
                    } else if (line == 1) {
                        menuTalking.SendMessage("Set", "毁灭者正在以令人震惊速率吞噬着星球的\n核心。留给我们拯救这个星系的时间\n并不多。");
                        talkLine++;
                    } else if (line == 2) {
                        menuTalking.SendMessage("Set", "我会派出学员和科学家们去搜集\n制造超级武器所需的材料，而你也\n要去帮忙！");
                        talkLine++;
                    } else if (line == 3) {
                        menuTalking.SendMessage("Set", "报告称有一只野生的天体蛞蝓在\n空荡洞窟内四处游荡。去获取它身上的一些材料并且把它们带回来。");
                        talkLine++;
                        allegianceQuest = 6;
                        LevelUpAllegiance();
                    } else {
                        StartCoroutine(ExitTalking());
                    }
                } else if (topic == 6) {//Quest turn in item -- Return crystal chunk
                    // ItemExistsSlot is asked for a slot holding item id 45, with -1 treated as
                    // absent. The whole slot is replaced by EmptyItem, whatever its quantity.
                    var chunkSlot = ItemExistsSlot(45);
                    if (chunkSlot != -1) {
                        // RefreshSlot redraws the cleared slot so the inventory display matches
                        // the emptied entry.
                        inventory[chunkSlot] = EmptyItem();
                        RefreshSlot(chunkSlot);
                        allegianceQuest = 7;
                        LevelUpAllegiance();
                        if (line == 0) {
                            menuTalking.SendMessage("Set", "谢谢你的魔石碎片。这东西看起来非常的古怪；\n这甚至不是属于我们星系的东西。");
                            // Setting talkLine to 0 and talkTopic to allegianceQuest, now 7, makes
                            // the next step start topic 7 from its first line instead of
                            // continuing topic 6.
                            talkLine = 0;
                            talkTopic = allegianceQuest;
                        } else {
                            StartCoroutine(ExitTalking());
                        }
                    }else if (line == 0) {
                        menuTalking.SendMessage("Set", "从空荡洞窟的天体蛞蝓身上\n带一些材料回来！");
                        talkLine++;
                    } else {
                        StartCoroutine(ExitTalking());
                    }
                } else if (topic == 7) {//You can make the thing now -- accept justicite/crystal chunk
                    // Topic 7 needs three item ids: 1 with at least 100, 2 with at least 50, and 5
                    // with at least 20. Only the q of the single slot each lookup returns is
                    // tested, so amounts split across several stacks of one id are not added
                    // together.
                    var oreSlot = ItemExistsSlot(1);
                    var meteoriteSlot = ItemExistsSlot(2);
                    var crystalSlot = ItemExistsSlot(5);
                    if (oreSlot != -1 && meteoriteSlot != -1 && crystalSlot != -1 && inventory[oreSlot].q >= 100 && inventory[meteoriteSlot].q >= 50 && inventory[crystalSlot].q >= 20) {
                        //What a pain to type this out
                        inventory[oreSlot].q -= 100; RefreshSlot(oreSlot);
                        // Each required amount is subtracted and its slot is redrawn. Example:
                        // with 130, 60 and 25 in the three slots, 30, 10 and 5 remain.
                        inventory[meteoriteSlot].q -= 50; RefreshSlot(meteoriteSlot);
                        inventory[crystalSlot].q -= 20; RefreshSlot(crystalSlot);
                        allegianceQuest = 8;
                        LevelUpAllegiance();
                        if (line == 0) {
                            menuTalking.SendMessage("Set", "棒极了！多亏了你，我们已经取得了运行\n超级武器的\n大部分材料。");
                            talkLine = 0;
                            talkTopic = allegianceQuest;
                        } else {
                            StartCoroutine(ExitTalking());
                        }
                    } else if (line == 0) {
                        menuTalking.SendMessage("Set", "所需要的只剩下100单位行星矿石，\n50单位星陨石和20单位火焰晶石这一小部分材料了。");
                        talkLine++;
                    } else if (line == 1) {
                        menuTalking.SendMessage("Set", "快点把这些材料带回来，好让我们用最强的火力对付毁灭者！");
                        talkLine++;
                    } else {
                        StartCoroutine(ExitTalking());
                    }
                } else if (topic == 8) {//Get gun of truth -- sorta
                    if (line == 0) {//Initial Message Mode
                        menuTalking.SendMessage("Set", "有了这件武器……我们就可以打败毁灭者\n然后统治整个星系了……");
                        talkLine++;
                    } else if (line == 1) {
                        menuTalking.SendMessage("Set", "没有人能够阻挡我们。");
                        talkLine++;
                    } else {
                        StartCoroutine(ExitTalking());
                        // StartCoroutine runs ExitTalking only up to its first yield before
                        // returning. MenuStory is therefore called while the exit is still in
                        // progress.
                        MenuStory();
                    }
                } else if (topic == 9) {//Story choice 1
                    if (choice == 1) {//good
                        if (line == 0) {//Initial Message Mode
                            menuTalking.SendMessage("Set", "你最好快点。毁灭者就要完全吞噬掉\n机械城的整个星球核心了。");
                            talkLine++;
                        } else if (line == 1) {
                            menuTalking.SendMessage("Set", "祝你好运，学员。我相信你。");
                            talkLine++;
                        } else {
                            StartCoroutine(ExitTalking());
                        }
                    } else if (choice == 2) {//bad
                        if (line == 0) {//Initial Message Mode
                            menuTalking.SendMessage("Set", "你个蠢货！我会亲自前往机械城，亲手把那个毁灭者给赶出星系！");
                            talkLine++;
                        } else if (line == 1) {
                            menuTalking.SendMessage("Set", "如此强大的力量……没有任何人能够阻挡我！");
                            talkLine++;
                        } else {
                            StartCoroutine(ExitTalking());
                        }
                    } else if (choice == 3) {//neutral
                        if (line == 0) {//Initial Message Mode
                            menuTalking.SendMessage("Set", "什么！？你为何……");
                            talkLine++;
                        } else if (line == 1) {
                            menuTalking.SendMessage("Set", "你曾是我最喜欢的学员。你拥有如此大的潜力……");
                            talkLine++;
                        } else if (line == 2) {
                            menuTalking.SendMessage("Set", "看来我得亲自去解决毁灭者了。滚开，\n叛徒！");
                            talkLine++;
                        } else {
                            StartCoroutine(ExitTalking());
                        }
                    } else {//Shut up
                    }
                } else if (topic == 10) {//Story choice 2
                    if (choice == 1) {//good
                        if (line == 0) {//Initial Message Mode
                            menuTalking.SendMessage("Set", "多亏了你，星系获救了。");
                            talkLine++;
                        } else if (line == 1) {
                            menuTalking.SendMessage("Set", "不仅从毁灭者的手中解脱了出来，而且现在\n银河舰队拥有了最强大的武器。\n我们会好好利用它的。");
                            talkLine++;
                        } else {
                            // arenaUnlocked[0] works as a once-only flag: when it is 0 the unlock
                            // runs and sets it to 1, and later visits go straight to the exit. The
                            // same block appears in npc 8's possessed ending, so whichever path
                            // reaches it first performs the unlock.
                            if (arenaUnlocked[0] == 0) {//DO THIS ONCE, SHOW THE ARENA
                                // A txtF prefab is spawned at the player's position.
                                Instantiate(Resources.Load("txtF"), MenuScript.player.transform.position, Quaternion.identity);
                                // The flag is saved under the key arena0 through
                                // PreviewLabs.PlayerPrefs, keeping it in step with the in-memory
                                // arenaUnlocked[0].
                                PreviewLabs.PlayerPrefs.SetInt("arena0", 1);
                                arenaUnlocked[0] = 1;
                                // Dividing by 10.0f makes this a float division even if soundLevel
                                // is an integer, so a soundLevel of 7 plays at volume 0.7 and not
                                // 0.
                                GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/glitter") as AudioClip, Menuu.soundLevel / 10.0f);
                            }
                            StartCoroutine(ExitTalking());
                        }
                    } else if (choice == 2) {//bad
                        if (line == 0) {//Initial Message Mode
                            menuTalking.SendMessage("Set", "你个蠢货！我会亲自前往机械城，亲手把那个毁灭者给赶出星系！");
                            talkLine++;
                        } else if (line == 1) {
                            menuTalking.SendMessage("Set", "如此强大的力量……没有任何人能够阻挡我！");
                            talkLine++;
                        } else {
                            StartCoroutine(ExitTalking());
                        }
                    } else if (choice == 3) {//neutral
                        if (line == 0) {//Initial Message Mode
                            menuTalking.SendMessage("Set", "什么！？你为何……");
                            talkLine++;
                        } else if (line == 1) {
                            menuTalking.SendMessage("Set", "你曾是我最喜欢的学员。你拥有如此大的潜力……");
                            talkLine++;
                        } else if (line == 2) {
                            menuTalking.SendMessage("Set", "看来我得亲自去解决毁灭者了。滚开，\n叛徒！");
                            talkLine++;
                        } else {
                            StartCoroutine(ExitTalking());
                        }
                    } else {//Shut up
                    }
                } else {//Exit Message
                    StartCoroutine(ExitTalking());
                }
            } else if(line == 0) {//Initial Message Mode
                menuTalking.SendMessage("Set", "嘿！谁允许你进入我的指挥中心的？");
                talkLine++;
            } else if (line == 1) {
                menuTalking.SendMessage("Set", "我只会跟银河舰队的学员交谈。");
                talkLine++;
            } else if (line == 2) {
                menuTalking.SendMessage("Set", "所以……给我离开这里。快！");
                talkLine++;
            } else {//Exit Message
                StartCoroutine(ExitTalking());
                line = 0;
            }
        }else if (npc == 2) {//This is always the work bot npc
            txtTalkingName[0].text = "工作机器人 MMXII";
            if (line == 0) {//Initial Message Mode
                menuTalking.SendMessage("Set", "您好，主人。工作机器人正在待命。");
                talkLine++;
            } else if (line == 1) {//FAQ 2
                menuTalking.SendMessage("Set", "提示：你可以点击制作菜单右上角的\n按钮检视已经解锁的\n配方。");
                talkLine++;
            } else if (line == 2) {//FAQ 3
                menuTalking.SendMessage("Set", "同样，你也可以点击那些已经解锁的配方\n快速制作物品和道具。");
                talkLine++;
            } else {//Exit Message
                StartCoroutine(ExitTalking());
            }
        }else if (npc == 3) {//This is always gavgard
            txtTalkingName[0].text = "加夫嘉德";
            if (line == 0) {//Initial Message Mode- Ask if they want to be a cadet
                menuTalking.SendMessage("Set", "你想成为一名星系学员,对吗？");
                talkLine++;
            } else if (line == 1) {//Describe controls
                menuTalking.SendMessage("Set", "我可以给你些小提示，菜鸟。按空格跳跃同时\n按E或Q冲刺。跳跃冲刺比在四处乱走的\n速度要快得多。");
                talkLine++;
            } else if (line == 2) {//Describe combat mode
                menuTalking.SendMessage("Set", "而且别忘记进入战斗模式。单击右键\n拿出你的武器，按下数字键1-6来使用你的\n战斗芯片。");
                talkLine++;
            } else {//Exit Message
                StartCoroutine(ExitTalking());
            }
        }else if (npc == 4) {//This is always floraflores for the adventure quest
            txtTalkingName[0].text = "弗洛拉";
            if (line == 0) {//Initial Message Mode- Ask if they want to be a cadet
                menuTalking.SendMessage("Set", "学员可不是那么好当的，你确定自己向往\n那样的生活吗？");
                talkLine++;
            } else if (line == 1) {//Describe how to store items
                menuTalking.SendMessage("Set", "确保将你的物品放入储藏箱。\n那样的话即使你死在了外面，其他的学员也\n能够取得你收藏的物品。");
                talkLine++;
            } else if (line == 2) {//Give item
                if (questline[1] == 0) {
                    menuTalking.SendMessage("Set", "对了，把这些医疗包拿去吧。或许有朝一日\n它们能够救你一命。");
                    talkLine++;
                }else {
                    StartCoroutine(ExitTalking());
                }
            }else if (line == 3) {//Give item -- Exit
                // The flag is set in memory and saved under quest1 before the drop is spawned. A
                // later pass through this branch therefore takes the plain exit path.
                if (questline[1] == 0) {
                    questline[1] = 1;
                    PreviewLabs.PlayerPrefs.SetInt("quest1", 1);
                    // An 11-int drop description for the spawned object. The values 60 and 5
                    // occupy the first two slots, the same positions where other drops in this
                    // method place a dropID and a quantity.
                    var dropInfo = new int[11] { 60, 5, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
                    // The i3 prefab is spawned at this object's x and y, with z fixed at 0, and
                    // receives the array through its InitL message. This uses local Instantiate,
                    // unlike the networked reward of npc 17.
                    GameObject drop = Instantiate(Resources.Load("i3"),new Vector3(transform.position.x,transform.position.y,0),Quaternion.identity) as GameObject;
                    drop.SendMessage("InitL", dropInfo);
                    StartCoroutine(ExitTalking());
                }else {
                    StartCoroutine(ExitTalking());
                }
            }else {//Exit Message
            }
        } else if (npc == 5) {//This is liberty clefs npc? for the ronin allegiance
            txtTalkingName[0].text = "牧师奥丁";
            if (Menuu.curAllegiance == 1) {
                if (line == 0) {//Initial Message Mode
                    menuTalking.SendMessage("Set", "你好，忠实的信徒。");
                    talkLine++;
                } else if (line == 1) {
                    menuTalking.SendMessage("Set", "神圣预言家想亲自见你一面。\n在空荡洞窟星系寻找他吧。");
                    talkLine++;
                } else {//Exit Message
                    StartCoroutine(ExitTalking());
                }
            } else {
                if (line == 0) {//Initial Message Mode
                    menuTalking.SendMessage("Set", "哦你这个可怜的家伙。你看起来并不是浮士德的\n信徒。");
                    talkLine++;
                } else if (line == 1) {
                    menuTalking.SendMessage("Set", "他已经见到了他们。我们现在已经前所未有地接近伟大飞升的时刻了。");
                    talkLine++;
                } else {//Exit Message
                    StartCoroutine(ExitTalking());
                }
            }
        } else if (npc == 6) {
            txtTalkingName[0].text = "肯洛克";
            if (line == 0) {//Initial Message Mode
                menuTalking.SendMessage("Set", "你好，旅行者。你今天看起来可\n真美味。");
                talkLine++;
            } else if (line == 1) {
                menuTalking.SendMessage("Set", "来试试你的运气吧，还有，哦\n我当然很愿意把你一口吃光的。");
                talkLine++;
            } else if (line == 2) {
                menuTalking.SendMessage("Set", "有1/100的几率你会得到整个星系中最\n稀有的盔甲。传说中的第四纪元盔甲！");
                talkLine++;
            } else {//Exit Message
                StartCoroutine(ExitTalking());
            }
        } else if (npc == 7) {//For the card collector
            txtTalkingName[0].text = "卡牌收藏家扎克斯";
            if (line == 0) {
                menuTalking.SendMessage("Set", "你好学员。你听说过那些卡牌收藏家\n收藏的都是什么东西吗？");
                talkLine++;
            } else if (line == 1) {//Collectibles
                menuTalking.SendMessage("Set", "所有的怪物都有1/75的几率掉落他们的\n特有收藏卡，你可以把它们放置在你的飞船上用作装饰，同时赢得声望。");
                talkLine++;
            }else if (line == 2) {
                menuTalking.SendMessage("Set", "我的收藏已经快完成了。");
                talkLine++;
            } else {//Exit Message
                StartCoroutine(ExitTalking());
            }
        }else if (npc == 8) {
            txtTalkingName[0].text = "Lenny";
            // The possessed variant needs all three conditions: Menuu.curAllegiance of 0,
            // allegianceQuest of 10 or more, and choice of 2. Otherwise the ordinary greeting
            // below runs.
            if (Menuu.curAllegiance == 0 && allegianceQuest >= 10 && choice == 2) {//The evil ending, lenny is possessed
                if (line == 0) {//Initial Message Mode
                    menuTalking.SendMessage("Set", "我会非常想念他的……");
                    talkLine++;
                } else if (line == 1) {
                    menuTalking.SendMessage("Set", "但是不得不说这是一次勇敢的尝试。他像个傻瓜般\n冲进了那里然后害死了自己！");
                    talkLine++;
                } else if (line == 2) {
                    menuTalking.SendMessage("Set", "现在整个舰队都属于我们了。同时我们也拥有了他的\n超级武器。");
                    talkLine++;
                } else if (line == 3) {
                    menuTalking.SendMessage("Set", "只要我们……齐心协力……我们就能统治这个星系！");
                    talkLine++;
                } else {//Exit Message
                    // This is the same once-only arena unlock as in topic 10's good script,
                    // guarded by arenaUnlocked[0].
                    if (arenaUnlocked[0] == 0) {//DO THIS ONCE, SHOW THE ARENA
                        Instantiate(Resources.Load("txtF"), MenuScript.player.transform.position, Quaternion.identity);
                        PreviewLabs.PlayerPrefs.SetInt("arena0", 1);
                        arenaUnlocked[0] = 1;
                        GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/glitter") as AudioClip, Menuu.soundLevel / 10.0f);
                    }
                    StartCoroutine(ExitTalking());
                }
            }else if (line == 0) {//Initial Message Mode
                menuTalking.SendMessage("Set", "你好啊伙计！！！");
                talkLine++;
            } else if (line == 1) {//Useful tips
                menuTalking.SendMessage("Set", "我叫莱尼，我是你在执行任务过程中的\n私人领航员。");
                talkLine++;
            } else if (line == 2) {//Useful tips
                menuTalking.SendMessage("Set", "只要我们齐心协力，我们将征服整个星系……呃，我的意思是，\n击败那个恶毒的毁灭者。");
                talkLine++;
            } else {//Exit Message
                StartCoroutine(ExitTalking());
            }
        }else if (npc == 9) {//SpawnerScript.wallace
            txtTalkingName[0].text = "蘑菇骑士华莱士";
            if (line == 0) {
                menuTalking.SendMessage("Set", "你好旅行者！");
                talkLine++;
            } else if (line == 1) {
                menuTalking.SendMessage("Set", "我感觉自己似乎忘记了蘑菇堡在\n何处了。");
                talkLine++;
            } else if (line == 2) {
                menuTalking.SendMessage("Set", "波多贝拉女士一定会为此砍了我的脑袋的！");
                talkLine++;
            } else if (line == 3 && SpawnerScript.wallace < 2) {
                // The counter is raised when the gift line is shown, not when the gift drops.
                SpawnerScript.wallace = 2;//Do this only once
                menuTalking.SendMessage("Set", "看来……如果我还想继续踏上旅途的话，\n我得抛弃掉一些财宝减轻些重量。");
                talkLine++;
            } else {//That part has been done, exit
                // Only the value 2 leads to a drop. The counter is set to 3 before the drop is
                // spawned, so a repeat call cannot drop the gift twice.
                if (SpawnerScript.wallace == 2) {
                    SpawnerScript.wallace = 3;
                    GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/glitter") as AudioClip, Menuu.soundLevel / 10.0f);
                    int[] dropInfo;
                    // Random.Range with int arguments excludes the upper bound, so this roll is 0
                    // to 29 and the common case wins 29 times in 30.
                    if (UnityEngine.Random.Range(0,30)< 29) {
                        // The common gift is a random id from 213 to 218 inclusive, with quantity
                        // 1.
                        dropInfo = new int[] { UnityEngine.Random.Range(213,219), 1, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
                    }else {
                        // The 1-in-30 gift is id 397 with a GetRandomTier value in slot 3.
                        dropInfo = new int[11] { 397, 1, 0, GetRandomTier(), 0, 0, 0, 0, 0, 0, 0 };
                    }
                    // The drop uses the same local i3 spawn and InitL message as the npc 4 gift.
                    GameObject drop = Instantiate(Resources.Load("i3"), new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity) as GameObject;
                    drop.SendMessage("InitL", dropInfo);
                }
                StartCoroutine(ExitTalking());
            }
        }else if (npc == 10) {//SpawnerScript.gromwell
            txtTalkingName[0].text = "紫草";
            if (line == 0) {
                menuTalking.SendMessage("Set", "嘘！通过这个藤蔓你能听到她的声音。");
                talkLine++;
            } else if (line == 1) {
                menuTalking.SendMessage("Set", "我，伟大的紫草，这片丛林的赏金猎人，将会消灭\n最残忍的巢灵。");
                talkLine++;
            } else if (line == 2) {
                menuTalking.SendMessage("Set", "在我的银河火焰爆破装置面前她根本没有一战之力。");
                talkLine++;
            } else if (line == 3 && SpawnerScript.gromwell < 2) {
                SpawnerScript.gromwell = 2;//Do this only once
                menuTalking.SendMessage("Set", "以防你在我之前就碰到了她，不如把这个\n也带上吧！");
                talkLine++;
            } else {
                if (SpawnerScript.gromwell == 2) {
                    SpawnerScript.gromwell = 3;
                    GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/glitter") as AudioClip, Menuu.soundLevel / 10.0f);
                    int[] dropInfo;
                    // Same 29-in-30 split as in the previous branch.
                    if (UnityEngine.Random.Range(0, 30) < 29) {
                        // The common gift is id 65 with a quantity from 1 to 5 inclusive.
                        dropInfo = new int[] { 65, UnityEngine.Random.Range(1,6), 0, 0, 0, 0, 0, 0, 0, 0, 0 };
                    } else {
                        dropInfo = new int[11] { 497, 1, 0, GetRandomTier(), 0, 0, 0, 0, 0, 0, 0 };
                    }
                    GameObject drop = Instantiate(Resources.Load("i3"), new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity) as GameObject;
                    drop.SendMessage("InitL", dropInfo);
                }
                StartCoroutine(ExitTalking());
            }
        }else if (npc == 11) {//SpawnerScript.perceval
            txtTalkingName[0].text = "钴蓝法师珀西瓦尔";
            if (line == 0) {
                menuTalking.SendMessage("Set", "喵。");
                talkLine++;
            } else if (line == 1) {
                menuTalking.SendMessage("Set", "我正要去钴蓝城堡参拜。");
                talkLine++;
            } else if (line == 2) {
                menuTalking.SendMessage("Set", "我没有时间与你这样的探险者\n交谈。");
                talkLine++;
            } else if (line == 3 && SpawnerScript.perceval < 2) {
                SpawnerScript.perceval = 2;//Do this only once
                menuTalking.SendMessage("Set", "不过啊，我很欣赏你现在正在做的事情。这些东西是我不久之前在\n地面上找到的。");
                talkLine++;
            } else {
                if (SpawnerScript.perceval == 2) {
                    SpawnerScript.perceval = 3;
                    GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/glitter") as AudioClip, Menuu.soundLevel / 10.0f);
                    // 29 times in 30 a random id from 50 to 55 drops; otherwise id 597 drops with
                    // a random tier.
                    if (UnityEngine.Random.Range(0, 30) < 29) {//Fire
                        var dropInfo = new int[11] { UnityEngine.Random.Range(50, 56), 1, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
                        GameObject drop = Instantiate(Resources.Load("i3"), new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity) as GameObject;
                        drop.SendMessage("InitL", dropInfo);
                    } else {
                        var dropInfo = new int[11] { 597, 1, 0, GetRandomTier(), 0, 0, 0, 0, 0, 0, 0 };
                        GameObject drop = Instantiate(Resources.Load("i3"), new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity) as GameObject;
                        drop.SendMessage("InitL", dropInfo);
                    }
                }
                StartCoroutine(ExitTalking());
            }
        } else if (npc == 12) {//SpawnerScript.ringabolt
            txtTalkingName[0].text = "屠龙者林戈伯特";
            if (line == 0) {
                menuTalking.SendMessage("Set", "你好。");
                talkLine++;
            } else if (line == 1) {
                menuTalking.SendMessage("Set", "我的战斗小队接到命令去消灭传说中的\n火山龙。");
                talkLine++;
            } else if (line == 2) {
                menuTalking.SendMessage("Set", "不过看起来我似乎被传送到了错误的星球……");
                talkLine++;
            } else if (line == 3 && SpawnerScript.ringabolt < 2) {
                // Same once-only pattern, driven by SpawnerScript.ringabolt.
                SpawnerScript.ringabolt = 2;//Do this only once
                menuTalking.SendMessage("Set", "总之，我想把这件礼物送给你，\n旅行者！替我向那个大白痴华莱士问好。");
                talkLine++;
            } else {
                if (SpawnerScript.ringabolt == 2) {
                    SpawnerScript.ringabolt = 3;
                    GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/glitter") as AudioClip, Menuu.soundLevel / 10.0f);
                    // A single roll from 0 to 29 picks among four outcomes.
                    var roll = UnityEngine.Random.Range(0, 30);
                    // Roll 0 to 14 gives 60 (15 in 30), 15 to 21 gives 65 (7 in 30), 22 to 28
                    // gives 70 (7 in 30), and 29 gives 346 (1 in 30).
                    var dropID = (roll < 15) ? (60) : ((roll<22) ? (65) : ((roll<29)? (70) : (346)));
                    // Ids above 300 come as a single item and the others as a stack of 3. Every
                    // drop here gets a GetRandomTier value in slot 3, whatever its id.
                    var quantity = (dropID > 300) ? (1) : (3);
                    var dropInfo = new int[11] { dropID, quantity, 0, GetRandomTier(), 0, 0, 0, 0, 0, 0, 0 };
                    GameObject drop = Instantiate(Resources.Load("i3"), new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity) as GameObject;
                    drop.SendMessage("InitL", dropInfo);
                }
                StartCoroutine(ExitTalking());
            }
        } else if (npc == 13) {//SpawnerScript.winston
            txtTalkingName[0].text = "掘沙者温斯顿";
            if (line == 0) {
                menuTalking.SendMessage("Set", "哦，你吓了我一跳！");
                talkLine++;
            } else if (line == 1) {
                menuTalking.SendMessage("Set", "我渴望像你那样\n四处游历，但是这片沙漠简直就像是我的牢笼。");
                talkLine++;
            }else if (line == 2) {
                menuTalking.SendMessage("Set", "或许有朝一日我能跟随你进入那个传送门……");
                talkLine++;
            } else if (line == 3 && SpawnerScript.winston < 2) {
                // Same once-only pattern, driven by SpawnerScript.winston.
                SpawnerScript.winston = 2;//Do this only once
                menuTalking.SendMessage("Set", "哦，那个藏在沙子里的东西是什么！？");
                talkLine++;
            } else {
                if (SpawnerScript.winston == 2) {
                    SpawnerScript.winston = 3;
                    GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/glitter") as AudioClip, Menuu.soundLevel / 10.0f);
                    var roll = UnityEngine.Random.Range(0, 30);
                    // The common case, 29 in 30, is id 57. On a roll of 29, a second roll from 0
                    // to 9 gives 832 nine times in ten and 732 once. Across many first-time talks,
                    // 832 appears 3 times in 100 and 732 once in 300.
                    var dropID = (roll < 29) ? (57) : ((UnityEngine.Random.Range(0, 10) < 9) ? (832) : (732));
                    // The same 300 threshold sets the quantity: 500 of id 57, or 1 of either rare
                    // id.
                    var quantity = (dropID > 300) ? (1) : (500);
                    var dropInfo = new int[11] { dropID, quantity, 0, GetRandomTier(), 0, 0, 0, 0, 0, 0, 0 };
                    GameObject drop = Instantiate(Resources.Load("i3"), new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity) as GameObject;
                    drop.SendMessage("InitL", dropInfo);
                }
                StartCoroutine(ExitTalking());
            }
        } else if (npc == 14) {//SpawnerScript.seizer
            txtTalkingName[0].text = "抢夺者布洛克留斯";
            if (line == 0) {
                menuTalking.SendMessage("Set", "嗯？");
                talkLine++;
            } else if (line == 1) {
                menuTalking.SendMessage("Set", "我知道，这里对维吉骑士来说是个非常寒冷的星球。");
                talkLine++;
            } else if (line == 2) {
                menuTalking.SendMessage("Set", "什么？你见到了屠龙者林戈伯特！？那个锤子头的小丑还欠我一场比赛呢。");
                talkLine++;
            } else if (line == 3 && SpawnerScript.seizer < 2) {
                // Same once-only pattern, driven by SpawnerScript.seizer.
                SpawnerScript.seizer = 2;//Do this only once
                menuTalking.SendMessage("Set", "我设法将这个我在机械城买的东西从\n垃圾堆中抢救了出来。拿去吧！");
                talkLine++;
            } else {
                if (SpawnerScript.seizer == 2) {
                    SpawnerScript.seizer = 3;
                    GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/glitter") as AudioClip, Menuu.soundLevel / 10.0f);
                    var roll = UnityEngine.Random.Range(0, 30);
                    // Same two-stage roll as the previous branch: id 50 in 29 of 30 cases,
                    // otherwise 831 or 731 in a 9-to-1 split.
                    var dropID = (roll < 29) ? (50) : ((UnityEngine.Random.Range(0, 10) < 9) ? (831) : (731));
                    // The common id comes as 5 units and a rare id as 1.
                    var quantity = (dropID > 300) ? (1) : (5);
                    var dropInfo = new int[11] { dropID, quantity, 0, GetRandomTier(), 0, 0, 0, 0, 0, 0, 0 };
                    GameObject drop = Instantiate(Resources.Load("i3"), new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity) as GameObject;
                    drop.SendMessage("InitL", dropInfo);
                }
                StartCoroutine(ExitTalking());
            }
        } else if (npc == 15) {//SpawnerScript.bolgon
            txtTalkingName[0].text = "神灵铁匠伯尔根";
            if (line == 0) {
                menuTalking.SendMessage("Set", "呼呼。");
                talkLine++;
            } else if (line == 1) {
                menuTalking.SendMessage("Set", "伯尔根打造巨大的武器。只要把巨大的材料交给我就行。");
                talkLine++;
            }else if (line == 2) {
                menuTalking.SendMessage("Set", "帮我找到材料。我就帮你打造武器。");
                talkLine++;
            }else if (line == 3 && SpawnerScript.bolgon < 2) {
                // Same once-only pattern, driven by SpawnerScript.bolgon.
                SpawnerScript.bolgon = 2;//Do this only once
                menuTalking.SendMessage("Set", "你是伯尔根的朋友。");
                talkLine++;
            } else {
                if (SpawnerScript.bolgon == 2) {
                    SpawnerScript.bolgon = 3;
                    GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/glitter") as AudioClip, Menuu.soundLevel / 10.0f);
                    var roll = UnityEngine.Random.Range(0, 30);
                    // Same two-stage roll, with ids 52, 830 and 730.
                    var dropID = (roll < 29) ? (52) : ((UnityEngine.Random.Range(0, 10) < 9) ? (830) : (730));
                    // The common id comes as 1000 units and a rare id as 1.
                    var quantity = (dropID > 300) ? (1) : (1000);
                    var dropInfo = new int[11] { dropID, quantity, 0, GetRandomTier(), 0, 0, 0, 0, 0, 0, 0 };
                    GameObject drop = Instantiate(Resources.Load("i3"), new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity) as GameObject;
                    drop.SendMessage("InitL", dropInfo);
                }
                StartCoroutine(ExitTalking());
            }
        }else if (npc == 16) {//Ancients
            txtTalkingName[0].text = "Lenny";
            if (line == 0) {//Initial Message Mode
                menuTalking.SendMessage("Set", "如果我是你的话，我是不会跟他说话的……");
                talkLine++;
            } else if (line == 1) {//FAQ Entry
                menuTalking.SendMessage("Set", "我们并不清楚他是从何而来的。他平时的\n话也不多。");
                talkLine++;
            } else if (line == 2) {//FAQ Entry
                menuTalking.SendMessage("Set", "而且，他手中的那个工具到底是什么玩意儿？\n看起来非常的原始。");
                talkLine++;
            } else if (line == 3) {//FAQ Entry
                menuTalking.SendMessage("Set", "嗯……他正在卖什么票。但是有谁\n会出这么大一笔钱呢！？真是个大骗子。");
                talkLine++;
            } else {//Exit Message
                StartCoroutine(ExitTalking());
            }
		}else if (npc == 17) {
			// npc 17 has two narration lines. The step after them grants a networked reward and
			// closes the talk.
			txtTalkingName[0].text = "阿特拉斯";
			if (line == 0) {//Initial Message Mode
				menuTalking.SendMessage("Set", "(阿特拉斯冰冷的身体几乎要被撕成两半。)");
				talkLine++;
			} else if (line == 1) {
				menuTalking.SendMessage("Set", "(你在他旁边找到了一些东西……)");
				talkLine++;
			} else {
				// This branch keeps no once-only counter, unlike ids 9 to 15. Each time a talk
				// reaches this step, the sound plays and a reward is spawned.
				GetComponent<AudioSource>().PlayOneShot(Resources.Load("Au/glitter") as AudioClip, Menuu.soundLevel / 10.0f);
				// The reward is built as an Item with id 496, quantity 1, exp 99999999, tier 3,
				// corrupted 0, and all three aspects and aspect levels at 0.
				Item reward = new Item (496, 1, 99999999, 3, 0, new int[3] { 0, 0, 0}, new int[3] { 0, 0, 0});
                // Flattens the Item into 11 ints in a fixed order: id, q, exp, tier, corrupted,
                // the three aspect values, then the three aspect levels. The receiving calls read
                // this same order.
                var serializeItem = new int[11] { reward.id, reward.q, reward.exp, reward.tier, reward.corrupted, reward.aspect[0], reward.aspect[1], reward.aspect[2], reward.aspectLvl[0], reward.aspectLvl[1], reward.aspectLvl[2] };
                if (Network.isServer) {
                    // On the server, the i prefab is created with Network.Instantiate in group 0
                    // at the player's position, so the object exists for connected peers.
                    GameObject clone = (GameObject) Network.Instantiate(Resources.Load("i"), MenuScript.player.transform.position, Quaternion.identity, 0);
                    // RPCMode.AllBuffered runs Init on every peer, including the caller, and
                    // buffers the call so clients that connect later also receive it.
                    clone.GetComponent<NetworkView>().RPC("Init", RPCMode.AllBuffered, serializeItem);
                } else {
                    // A client asks the server to spawn the item through the SpawnItem RPC,
                    // passing the same array and the player's position.
                    GetComponent<NetworkView>().RPC("SpawnItem", RPCMode.Server, serializeItem, MenuScript.player.transform.position);
                }
                StartCoroutine(ExitTalking());
			}
		}
		// Runs for every npc value. The second name label is copied from the first so both always
		// match; for an id with no branch it keeps whatever name was set last.
		txtTalkingName[1].text = txtTalkingName[0].text;

    }


}
